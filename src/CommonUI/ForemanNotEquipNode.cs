/*
 * Shows a foreman's name, star grade, head portrait and level with one slot each for weapon and
 * armor, filled from cached data whenever foremanId is assigned. ConstructFromResource lets the
 * base build the children, which runs ConstructFromXML to bind the four child fields. Awake then
 * copies the two equipment slots into private fields. Setting foremanId stores the id and calls
 * reloadView, which looks up the foreman, its weapon and its armor, and passes each piece of
 * equipment to ReloadView together with its slot.
 */
using FairyGUI;

namespace CommonUI
{
	public partial class ForemanNotEquipNode : GComponent
	{
        private int _foremanId;
        public int foremanId
        {
            get { return _foremanId; }
            set
            {
                // The id is stored before reloadView runs because reloadView reads _foremanId, not
                // the incoming value.
                _foremanId = value;
                reloadView();
            }
        }

        /// <summary>
        /// Copies of weaponNode and armorNode taken in Awake. ReloadView compares a slot with
        /// _weaponNode by reference to choose the weapon or armor placeholder.
        /// </summary>
        private EquipmentNode _weaponNode;
        private EquipmentNode _armorNode;

        public GTextField nameLabel;
        public ForemanAvatarNode foremanIcon;
        public EquipmentNode weaponNode;
        public EquipmentNode armorNode;
        public const string URL = "ui://qplaitbvag92ta4y";

		public ForemanNotEquipNode()
		{}

		public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            _weaponNode = weaponNode;
            _armorNode = armorNode;
        }

        private void OnDestroy()
        {
        }

        private void reloadView()
        {
            ForemanData dataForman = DataHandler<ForemanDataHandler>.Instance.GetCacheData(_foremanId);
            nameLabel.text = Common.LocalizedStringForKey(dataForman.Config.GetObjectData.Title, true);

            ForemanAvatarNode node = foremanIcon;
            StarGradeNode star = node.starNode;
            // One star item per grade point, so a grade of 3 shows three stars.
            star.list.numItems = dataForman.Grade;
            node.avatarIcon.url = dataForman.Config.FullHeadUrl;
            node.levelNode.title = ObjectConvert.toString(dataForman.Level, null);

            // Weapon
            WeaponData dataWeapon = DataHandler<WeaponDataHandler>.Instance.GetCacheData(dataForman.WeaponInstanceId);
            // Missing equipment gives a null config and level 1. With a null config ReloadView
            // shows the empty slot and does not use the level.
            IEquipmentConfig equipmentConfig = dataWeapon == null ? null : dataWeapon.Config;
            int equipmentLevel = dataWeapon == null ? 1 : dataWeapon.Level;
            ReloadView(equipmentConfig, equipmentLevel, _weaponNode);
            // Armor
            ArmorData dataArmor = DataHandler<ArmorDataHandler>.Instance.GetCacheData(dataForman.ArmorInstanceId);
            IEquipmentConfig config = dataArmor == null ? null : dataArmor.Config;
            int level = dataArmor == null ? 1 : dataArmor.Level;
            ReloadView(config, level, _armorNode);
        }

        private void ReloadView(IEquipmentConfig data, int level, EquipmentNode node)
        {
            // Example: a foreman with no cached weapon arrives here with data null and node
            // _weaponNode, so the slot shows the notAdd page with the weapon placeholder.
            if (data == null)
            {
                node.status.selectedPage = "notAdd";
                if (node == _weaponNode)
                {
                    node.equipmentStatus.selectedPage = "weapon";
                }
                else
                {
                    node.equipmentStatus.selectedPage = "armor";
                }
            }
            else
            {
                node.status.selectedPage = "normal";
                node.iconSprite.url = data.GetObjectData.FullUrl;

                StarGradeNode star = node.starNode;
                star.list.numItems = data.DefaultGrade;
                node.levelNode.reload(level);
            }
        }

		public static ForemanNotEquipNode CreateInstance()
		{
			return (ForemanNotEquipNode)UIPackage.CreateObject("CommonUI", "ForemanNotEquipNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			nameLabel = (GTextField)GetChildAt(0);
			foremanIcon = (ForemanAvatarNode)GetChildAt(1);
			weaponNode = (EquipmentNode)GetChildAt(2);
			armorNode = (EquipmentNode)GetChildAt(3);
		}
	}
}

/*
 * Shows one weapon item as a button cell in the backpack and opens a sell prompt when it is
 * clicked. CreateInstance has FairyGUI build the cell; base.ConstructFromResource runs
 * ConstructFromXML, which binds the four children by index, and then Awake hooks the click. Reload
 * must come before any click, because sellEvent hands the stored _weaponData to an AlertSellWindow
 * shown through PopupManager.
 */
using FairyGUI;
using CommonUI;


namespace BackpackUI
{
    public class WeaponCellNode : GButton
    {
        /// <summary>
        /// Set by Reload and read by sellEvent; it stays null until the first Reload.
        /// </summary>
        private IEquipmentData _weaponData;

        // 背景
        public GImage bg;

        // 图标
        public GLoader weaponIcon;

        // 星级
        public GComponent starNode;

        // 等级
        public GLabel levelNode;

        public const string URL = "ui://kyu0yrzcc4zcap";


        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }


        private void Awake()
        {
            onClick.Add(sellEvent);
        }

        public void Reload(IEquipmentData weaponData)
        {
            _weaponData = weaponData;
            var config = _weaponData.Config;

            weaponIcon.url = config.GetObjectData.FullUrl;

            // The package must create these children as EquipmentLevelNode and StarGradeNode, or
            // the as-casts give null and the reload calls throw.
            var levelLabel = levelNode as EquipmentLevelNode;
            levelLabel.reload(weaponData.Level);

            var starLabel = starNode as StarGradeNode;
            starLabel.reload(_weaponData.Grade);
        }

        void sellEvent()
        {
            // SellObjectType.weapon tells the shared sell window which kind of item it is selling.
            AlertSellWindow window = new AlertSellWindow(_weaponData, SellObjectType.weapon);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }


        public static WeaponCellNode CreateInstance()
        {
            return (WeaponCellNode)UIPackage.CreateObject("BackpackUI", "WeaponCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)this.GetChildAt(0);
            weaponIcon = (GLoader)this.GetChildAt(1);
            starNode = (GComponent)this.GetChildAt(2);
            levelNode = (GLabel)this.GetChildAt(3);
        }
    }
}

/*
 * Shows one armor item as a button cell in the backpack and opens a sell prompt when it is
 * clicked. CreateInstance has FairyGUI build the cell; base.ConstructFromResource runs
 * ConstructFromXML, which binds the four children by index, and then Awake hooks the click. Reload
 * must come before any click, because sellEvent hands the stored _armorData to an AlertSellWindow
 * shown through PopupManager.
 */
using FairyGUI;
using CommonUI;


namespace BackpackUI
{
    public class ArmorCellNode : GButton
    {
        /// <summary>
        /// Set by Reload and read by sellEvent; it stays null until the first Reload.
        /// </summary>
        private IEquipmentData _armorData;

        // 背景
        public GImage bg;

        // 图标
        public GLoader armorIcon;

        // 星级
        public GComponent starNode;

        // 等级
        public GLabel levelNode;

        public const string URL = "ui://kyu0yrzcks7dav";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }


        private void Awake()
        {
            onClick.Add(sellEvent);
        }

        public void Reload(IEquipmentData armorData)
        {
            _armorData = armorData;
            var config = _armorData.Config;
            armorIcon.url = config.GetObjectData.FullUrl;

            // The as-casts need the package to create these children as EquipmentLevelNode and
            // StarGradeNode; otherwise they yield null and the reload calls throw.
            EquipmentLevelNode levelLabel = levelNode as EquipmentLevelNode;
            levelLabel.reload(armorData.Level);

            StarGradeNode starLabel = starNode as StarGradeNode;
            starLabel.reload(_armorData.Grade);
        }


        void sellEvent()
        {
            AlertSellWindow window = new AlertSellWindow(_armorData, SellObjectType.armor);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        public static ArmorCellNode CreateInstance()
        {
            return (ArmorCellNode)UIPackage.CreateObject("BackpackUI", "ArmorCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Indices follow the child order in the package's component definition, so reordering
            // children there breaks these casts.
            bg = (GImage)this.GetChildAt(0);
            armorIcon = (GLoader)this.GetChildAt(1);
            starNode = (GComponent)this.GetChildAt(2);
            levelNode = (GLabel)this.GetChildAt(3);
        }
    }
}

/*
 * Binds a quests panel's children by position after the base build: a nested QuestsCellNode, a
 * list, a text field and a close button, taken from indices 3 through 6.
 */
namespace DailyQuestsUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class QuestsNode : GComponent
    {
        public QuestsCellNode topCellNode;
        public GList questsList;
        public GTextField refreshLabel;
        public GButton closeButton;
        public const string URL = "ui://s2u8cr0znth86";

        public static QuestsNode CreateInstance()
        {
            return (QuestsNode) UIPackage.CreateObject("DailyQuestsUI", "QuestsNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0 to 2 are left unbound. Each index must match the designed child order, or
            // the cast on that line throws.
            this.topCellNode = (QuestsCellNode) base.GetChildAt(3);
            this.questsList = (GList) base.GetChildAt(4);
            this.refreshLabel = (GTextField) base.GetChildAt(5);
            this.closeButton = (GButton) base.GetChildAt(6);
        }
    }
}

/*
 * Shows one piece of equipment: an icon from its config's object data, a level badge, and a star
 * grade.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
    public partial class EquipCellNode : GComponent
    {
        public void Reload(IEquipmentData equipData)
        {
            IEquipmentData data = equipData;
            // The config must be non-null because its object data supplies the full icon URL.
            IEquipmentConfig config = data.Config;
            equipIcon.url = config.GetObjectData.FullUrl;
            // EquipmentLevelNode.reload picks the badge background tier from this level.
            levelNode.reload(equipData.Level);
            StarGradeNode star = starNode;
            star.reload(data.Grade);
        }

        public static EquipCellNode CreateInstance()
        {
            return (EquipCellNode)UIPackage.CreateObject("CommonUI", "EquipCellNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)this.GetChildAt(0);
            equipIcon = (GLoader)this.GetChildAt(1);
            starNode = (StarGradeNode)this.GetChildAt(2);
            levelNode = (EquipmentLevelNode)this.GetChildAt(3);
        }
    }
}

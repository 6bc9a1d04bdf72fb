/*
 * Shows an equipment level number on a background chosen from five tiers by level thresholds.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
    public partial class EquipmentLevelNode : GLabel
    {
        /// <summary>
        /// Levels where each background tier starts. Tier 1 also covers anything below MinLevelBg2,
        /// including 0 and negative levels.
        /// </summary>
        public const int MinLevelBg1 = 1;
        public const int MinLevelBg2 = 3;
        public const int MinLevelBg3 = 6;
        public const int MinLevelBg4 = 9;
        public const int MinLevelBg5 = 12;

        /// <summary>
        /// Tier from the last reload, from 1 to 5.
        /// </summary>
        public int index;


        public void reload(int level)
        {
            string bgName = string.Empty;
            // For example, level 7 falls in 6 ≤ 7 < 9, giving index 3 and page "bg3". Level 12 or
            // higher gives index 5.
            if (level < MinLevelBg2)
            {
                index = 1;
            }
            else if (level >= MinLevelBg2 && level < MinLevelBg3)
            {
                index = 2;
            }
            else if (level >= MinLevelBg3 && level < MinLevelBg4)
            {
                index = 3;
            }
            else if (level >= MinLevelBg4 && level < MinLevelBg5)
            {
                index = 4;
            }
            else
            {
                index = 5;
            }

            bgName = "bg" + index;
            // The controller must have pages bg1 to bg5.
            bgStatus.selectedPage = bgName;
            title = ObjectConvert.toString(level);
        }

        public static EquipmentLevelNode CreateInstance()
        {
            return (EquipmentLevelNode)UIPackage.CreateObject("CommonUI", "EquipmentLevelNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            bgStatus = this.GetControllerAt(0);
            bg = (GLoader)this.GetChildAt(0);
            saGraph = (GGraph)this.GetChildAt(2);
        }
    }
}

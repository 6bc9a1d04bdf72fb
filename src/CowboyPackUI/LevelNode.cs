/*
 * Renders a level value, optionally followed by an up or down arrow and a highlighted next value.
 */
using FairyGUI;

namespace CowboyPackUI
{
    public class LevelNode : GComponent
    {
        public const string URL = "ui://gb6c1bmsnvxu1z";

        private const string UpArrowIcon = "<img src='ui://CommonUI/IncreaseIcon' width='55' height='55'/>";
        private const string DownArrowIcon = "<img src='ui://CommonUI/IncreaseRedIcon' width='55' height='55'/>";
        
        public GRichTextField valueLabel;

        /// <summary>
        /// showUp and showDown pick the arrow; any other status shows only currentLevel. For
        /// example, ("3", "4", "showUp") yields 3, the up icon, then 4 in the highlight color.
        /// </summary>
        public void setLevelShowStatus(string currentLevel, string nextLevel, string status)
        {
            valueLabel.text = string.Empty;
            
            string upArrow = string.Empty;
            if (status == "showUp")
            {
                upArrow = UpArrowIcon;
            }
            else if (status == "showDown")
            {
                upArrow = DownArrowIcon;
            }
            string nextColorLevel = "[color=#BEFF00]" + nextLevel + "[/color]";
            if (upArrow == string.Empty)
            {
                nextColorLevel = string.Empty;
            }
            valueLabel.text = currentLevel + upArrow + nextColorLevel;
        }
        
        public static LevelNode CreateInstance()
        {
            return (LevelNode)UIPackage.CreateObject("CowboyPackUI", "LevelNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            valueLabel = (GRichTextField)(GetChildAt(0));
        }
    }
}

/*
 * A scrollable quest description box. SetDesc scrolls back to the top, sets the text, and enables
 * drag scrolling only when the text is taller than the box, for example 180-pixel text in a
 * 120-pixel box.
 */
using FairyGUI;
using UnityEngine;

namespace DailyQuestsUI
{
    public class QuestsDescNode : GComponent
    {
        public GTextField descLabel;

        public const string URL = "ui://s2u8cr0zfncfc";

        public void SetDesc(string desc)
        {
            // Resetting first means a reused row never opens already scrolled down.
            scrollPane.posY = 0;
            descLabel.text = desc;
            if (descLabel.actualHeight > actualHeight)
            {
                scrollPane.touchEffect = true;
            }
            else
            {
                scrollPane.touchEffect = false;
            }
        }

        public static QuestsDescNode CreateInstance()
        {
            return (QuestsDescNode)UIPackage.CreateObject("DailyQuestsUI", "QuestsDescNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.descLabel = (FairyGUI.GTextField)this.GetChildAt(0);
        }
    }
}

/*
 * Button from the CommonUI package that binds its first three children after the base button has
 * been built. They are two images and a rich text field, so titleLabel can show rich-text markup.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class SayPopupsNode : GButton
    {
        public GImage background;
        public GImage down;
        public GRichTextField titleLabel;
        public const string URL = "ui://qplaitbvpg4ha3m";

        public static SayPopupsNode CreateInstance()
        {
            return (SayPopupsNode) UIPackage.CreateObject("CommonUI", "SayPopupsNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.background = (GImage) base.GetChildAt(0);
            this.down = (GImage) base.GetChildAt(1);
            this.titleLabel = (GRichTextField) base.GetChildAt(2);
        }
    }
}

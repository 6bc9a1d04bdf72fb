/*
 * Typed wrapper for a button item in the questionnaire package that binds its background, icon and
 * count label by child position once the base button has been built.
 */
namespace QuestionnaireUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class SumnitBtn : GButton
    {
        public GImage bg;
        public GImage iconNode;
        public GTextField countLabel;
        public const string URL = "ui://wd9hpe6xmx4wl";

        public static SumnitBtn CreateInstance()
        {
            return (SumnitBtn)UIPackage.CreateObject("QuestionnaireUI", "SumnitBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.bg = (GImage)this.GetChildAt(0);
            this.iconNode = (GImage)this.GetChildAt(1);
            // Index 2 is left unbound, so countLabel is the fourth child; inserting or removing a
            // child before it shifts this index.
            this.countLabel = (GTextField)this.GetChildAt(3);
        }
    }
}

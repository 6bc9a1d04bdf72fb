/*
 * Entry button whose only bound part is a text field at child index 2, the third child.
 * EducationAllianceUIBinder registers its URL, so creation yields this type.
 */
namespace EducationAllianceUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class AllianceOrdersEntryBtn : GButton
    {
        public GTextField progressLabel;
        public const string URL = "ui://gehr1k36qklx1";

        public static AllianceOrdersEntryBtn CreateInstance()
        {
            return (AllianceOrdersEntryBtn) UIPackage.CreateObject("EducationAllianceUI", "AllianceOrdersEntryBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0 and 1 stay unbound.
            this.progressLabel = (GTextField) base.GetChildAt(2);
        }
    }
}

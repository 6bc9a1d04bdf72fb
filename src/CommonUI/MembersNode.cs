/*
 * Label from the CommonUI package. After base construction only the text field at child index 2 is
 * bound, to membersLabel, and children 0 and 1 stay unbound.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class MembersNode : GLabel
    {
        public GTextField membersLabel;
        public const string URL = "ui://qplaitbvimi0taar";

        public static MembersNode CreateInstance()
        {
            return (MembersNode) UIPackage.CreateObject("CommonUI", "MembersNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.membersLabel = (GTextField) base.GetChildAt(2);
        }
    }
}

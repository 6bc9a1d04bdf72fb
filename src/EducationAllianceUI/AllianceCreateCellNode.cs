/*
 * Button from the EducationAllianceUI package that exposes its first child as a loader.
 * EducationAllianceUIBinder maps its URL to this class, which is what lets CreateInstance cast the
 * created object.
 */
namespace EducationAllianceUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class AllianceCreateCellNode : GButton
    {
        public GLoader bg;
        public const string URL = "ui://gehr1k36qklx3";

        public static AllianceCreateCellNode CreateInstance()
        {
            return (AllianceCreateCellNode) UIPackage.CreateObject("EducationAllianceUI", "AllianceCreateCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GLoader) base.GetChildAt(0);
        }
    }
}

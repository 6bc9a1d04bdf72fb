/*
 * Top strip whose only binding is a GLoader at child 1, exposed as allianceIcon so its URL can be
 * set. Child 0 stays unbound, and no controller is read.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class EduAllianceTop : GComponent
    {
        public GLoader allianceIcon;
        public const string URL = "ui://i5c3g3lspb6yadin0";

        public static EduAllianceTop CreateInstance()
        {
            return (EduAllianceTop) UIPackage.CreateObject("EducationUI", "EduAllianceTop");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.allianceIcon = (GLoader) base.GetChildAt(1);
        }
    }
}

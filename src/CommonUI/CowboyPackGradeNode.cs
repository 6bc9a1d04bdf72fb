using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class CowboyPackGradeNode : GComponent
    {
        public Controller type;

        public const string URL = "ui://qplaitbvhw8ktacu";

        public CowboyPackGradeNode()
        {
        }

        public static CowboyPackGradeNode CreateInstance()
        {
            return (CowboyPackGradeNode)UIPackage.CreateObject("CommonUI", "CowboyPackGradeNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // GetControllerAt(0) throws if the package defines no controller for this item.
            type = GetControllerAt(0);
        }
    }
}

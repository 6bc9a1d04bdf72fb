/*
 * Selectable button that binds three controllers, selectStatus, status and redpoint, at indices 0
 * to 2. It also binds two children: a loader at 1 and an image at 3.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattlePrepareSelectButton : GButton
    {
        public Controller selectStatus;
        public Controller status;
        public Controller redpoint;
        public GLoader bg;
        public GImage redPoint;
        public const string URL = "ui://i5c3g3lse7qs5u";

        public static BattlePrepareSelectButton CreateInstance()
        {
            return (BattlePrepareSelectButton) UIPackage.CreateObject("EducationUI", "BattlePrepareSelectButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.selectStatus = base.GetControllerAt(0);
            this.status = base.GetControllerAt(1);
            this.redpoint = base.GetControllerAt(2);
            // Children 0 and 2 are skipped. The Controller field redpoint and the GImage field
            // redPoint differ only by letter case, so a typo silently switches between the two.
            this.bg = (GLoader) base.GetChildAt(1);
            this.redPoint = (GImage) base.GetChildAt(3);
        }
    }
}

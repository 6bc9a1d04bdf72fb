/*
 * A button that opens the FAQ window on click. It registers no notifications, so Dispose has
 * nothing to unregister.
 */
namespace EducationUI{
    using UnityEngine;
    using UnityEngine.Assertions;
    using DG.Tweening;
    using FairyGUI;
    
    using UnityEngine.UI;

    public class FaqBtn : GButton {
        public GGraph guideTouch;
        public GImage bg;
        public GTextField label;
        public GImage redPoint;

        public const string URL = "ui://i5c3g3lsia1utadisk";

        #region life cycle
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
			Awake();
        }

        public override void Dispose()
		{
			base.Dispose();
        }

        private void Awake()
        {
            this.onClick.Add(FaqBtnEvent);
        }
        #endregion
        private void FaqBtnEvent()
        {
            // PopupManager creates and shows the window by type; this button keeps no reference to
            // it.
            SingletonData<PopupManager>.Instance.ShowWindow<FAQWindow>();
        }

        public static new FaqBtn CreateInstance()
        {
            return (FaqBtn)UIPackage.CreateObject("EducationUI", "FaqBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Bound by position; child 0 is not bound here.
            this.guideTouch = (GGraph)this.GetChildAt(1);
            this.bg = (GImage)this.GetChildAt(2);
            this.label = (GTextField)this.GetChildAt(3);
            this.redPoint = (GImage)this.GetChildAt(4);
        }
    }
}

/*
 * A button that opens the share window, with a red point that mirrors
 * ShareDataHandler.isShareWantedReward. The flag is read once in Awake and again whenever either
 * share reward notification arrives. An unlock reload whose source converts to shareCriminal hides
 * the red point without reading the flag. Dispose removes all three registrations before the base
 * dispose.
 */
namespace EducationUI{
    using UnityEngine;
    using UnityEngine.Assertions;
    using DG.Tweening;
    using FairyGUI;
    using GameLib.NotificationCenter;

    public class FbShareRewardBtn : GButton {
        public const string URL = "ui://i5c3g3lsidowtadisd";

        public GGraph downGraph;
        public GGraph upGraph;
        public GImage redPoint;

        #region life cycle
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
			Awake();
        }

        public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
        }

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("GetShareWantedRewardNotification", this);
            NotificationCenter.Default.RemoveRegister("GetShareWantedRewardCountNotification", this);
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this);
        }

        private void Awake()
        {
            onClick.Add(ClickBtnEvent);

            NotificationCenter.Default.Register("GetShareWantedRewardNotification", this, delegate (NotificationMessage a) {
                ReloadBtn ();
            });

            NotificationCenter.Default.Register("UnlockSystemReloadData", this, delegate(NotificationMessage msg) {
                // A message without a source is ignored before its source is converted to a
                // string.
                if (msg.Source == null)
                {
                    return;
                }
                string key = ObjectConvert.toString(msg.Source);
                if(key == "shareCriminal")
                {
                    // Hides the point directly; the next share notification sets it from the flag
                    // again.
                    redPoint.visible = false;
                }
            });

            NotificationCenter.Default.Register("GetShareWantedRewardCountNotification", this, delegate(NotificationMessage a){
                ReloadBtn();
            });

            ReloadBtn();
        }
        #endregion

        private void ReloadBtn()
        {
            redPoint.visible = DataHandler<ShareDataHandler>.Instance.isShareWantedReward;
        }

        private void ClickBtnEvent()
        {
            // Opens with ShareCriminalType.None and an empty TradeConditionInfo.
            var shareWindow = new ShareCriminalWindow(ShareCriminalType.None, new TradeConditionInfo());
            SingletonData<PopupManager>.Instance.ShowWindow(shareWindow);
        }

        public static new FbShareRewardBtn CreateInstance()
        {
            return (FbShareRewardBtn)UIPackage.CreateObject("EducationUI", "FbShareRewardBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 1 and 3 are not bound here.
            this.downGraph = (GGraph)this.GetChildAt(0);
            this.upGraph = (GGraph)this.GetChildAt(2);
            this.redPoint = (GImage)this.GetChildAt(4);
        }
    }
}

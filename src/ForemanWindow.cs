/*
 * Shows the foreman view for one MantoData. A hire button opens CowboyWindow and shows a red dot
 * when any cowboy package has a count above zero or a piece can be composed. OnInit registers
 * three notifications: the package and piece reloads refresh the red dot, and the hiding of
 * "EventPackNode" re-checks guide 52. OnShown either offers the cowboy pack once, controlled by a
 * PopupManager flag, or checks the guide directly. The guide check starts a timer that posts a
 * guide notification until guide 52 is complete.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;

public class ForemanWindow : PopupWindow < ForemanUI.ForemanNode >
{
    private BaseUISource _uiSource;
    private MantoData _mantoData;
    private ButtonUI.OrangeButton9 _hireBtn;
    /// <summary>
    /// Both callbacks are optional. OnHide clears each one after calling it, so a later hide does
    /// not fire it again.
    /// </summary>
    private MinerAppearanceDelegate _minerAppearanceEvent = null;
    private MantoIdleGoldAniDelegate _mantoIdleGoldAniEvent = null;
    public ForemanWindow(MantoData mantoData, MinerAppearanceDelegate minerAppearanceEvent = null, MantoIdleGoldAniDelegate mantoIdleGoldAniEvent = null)
    {
        _uiSource = new BaseUISource(true, new string[] { "ForemanUI" });
        AddUISource(_uiSource);
        PackageName = "ForemanUI";
        ResourceName = "ForemanNode";
        _mantoData = mantoData;
        _minerAppearanceEvent = minerAppearanceEvent;
        _mantoIdleGoldAniEvent = mantoIdleGoldAniEvent;
    }

    public override void Dispose()
    {
        // The guide timer keeps running until the guide is complete, so it is removed here to stop
        // triggerGuide from running against a disposed window.
        Timers.inst.Remove(triggerGuide);
        NotificationCenter.Default.RemoveRegister("CowboyPackageDataReload", this);
        NotificationCenter.Default.RemoveRegister("CowboyPieceDataReload", this);
        NotificationCenter.Default.RemoveRegister("PopupWindowOnHideNotification", this);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnHide()
    {
        base.OnHide();
        ForemanData foremanData = _mainNode.currentNode.foremanData;
        // The callbacks fire only when the current node holds foreman data and isAddForeman is
        // set, and both receive that same ForemanData.
        if (foremanData != null && _mainNode.currentNode.isAddForeman)
        {
            if (_minerAppearanceEvent != null)
            {
                _minerAppearanceEvent(foremanData);
                _minerAppearanceEvent = null;
            }

            if (_mantoIdleGoldAniEvent != null)
            {
                _mantoIdleGoldAniEvent(foremanData);
                _mantoIdleGoldAniEvent = null;
            }
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        CanAppQuit = true;
        ProhibitAppQuit = true;
        _mainNode.MantoData = _mantoData;
        _hireBtn = _mainNode.hireButton as ButtonUI.OrangeButton9;
        bool isUnlock = DataHandler < UnlockSystemDataHandler > .Instance.isSystemUnlocked("cowboy");
        // While the "cowboy" system is locked the button is hidden, but its click handler and red
        // dot are still wired.
        _hireBtn.visible = isUnlock;
        _hireBtn.onClick.Add(GoToCowboyPackageWindowEvent);
        MantoConfig config = DataHandler < MantoDataHandler > .Instance.GetCacheConfig(_mantoData.id);
        int NeedForemanGrade = config.NeedForemanGrade;
        // Sets the red dot once for the initial state; the two registrations below refresh it
        // whenever package or piece data reload.
        reloadHireBtnStatus();
        NotificationCenter.Default.Register("CowboyPackageDataReload", this, (msg) =>
        {
            reloadHireBtnStatus();
        });
        NotificationCenter.Default.Register("CowboyPieceDataReload", this, (msg) =>
        {
            reloadHireBtnStatus();
        });
        NotificationCenter.Default.Register("PopupWindowOnHideNotification", this, (msg) =>
        {
            // UserInfo carries the name of the popup that was hidden. The offer window
            // "EventPackNode" closing is where the guide check skipped in OnShown runs.
            string hideWindowName = ObjectConvert.toString(msg.UserInfo, null);
            if (hideWindowName == "EventPackNode")
            {
                CheckTriggerGuide();
            }
        });
    }

    protected override void OnShown()
    {
        PopupManager sharedPopupManager = SingletonData < PopupManager > .Instance;
        // The flag is cleared first, so the offer is tried at most once each time the flag is set,
        // whether or not the pack qualifies.
        if (sharedPopupManager.HasToPopupCowboyHirePackWindow)
        {
            sharedPopupManager.HasToPopupCowboyHirePackWindow = false;
            GiftPackData giftPackData = DataHandler < GiftPackDataHandler > .Instance.GetPeriodicPackData("cowboyPackage");
            // The offer opens only when pack data exists, refresh time remains, and BuyCount is
            // below BuyLimit; for example, BuyCount 1 with BuyLimit 1 skips it. On this branch the
            // guide is checked only later, through the EventPackNode hide notification.
            if (!ObjectConvert.isNull(giftPackData) && giftPackData.RemainRefreshTime > 0 && giftPackData.BuyCount < giftPackData.Config.BuyLimit)
            {
                EventPackWindow packWindow = new EventPackWindow(3);
                SingletonData < PopupManager > .Instance.ShowWindow(packWindow);

                //不反复弹出
                sharedPopupManager.HadPopupCowboyHirePackWindow = true;
            }

            base.OnShown();
        }
        else
        {
            base.OnShown();
            CheckTriggerGuide();
        }
    }

    private void CheckTriggerGuide()
    {
        // No guide runs when a foreman is already set on the current node or any foreman data
        // exists.
        if (_mainNode.currentNode.foremanData != null || _mainNode.getForemanDatas().Count > 0)
        {
            return;
        }

        bool isComplete = DataHandler < GuideDataHandler > .Instance.GetGuideComplete(52);
        if (isComplete == true)
        {
            return;
        }

        // Calls triggerGuide on a one-second interval until guide 52 completes or the window is
        // disposed.
        Timers.inst.Add(1, -1, triggerGuide);
    }

    private void triggerGuide(object param = null)
    {
        NotificationCenter.Default.Post("GuideStepCheckForemanWindowHireNotification");
        // The completion check comes after the post, so if handling the post completes guide 52
        // immediately, the timer also stops on that same tick.
        bool isComplete = DataHandler < GuideDataHandler > .Instance.GetGuideComplete(52);
        if (isComplete == true)
        {
            Timers.inst.Remove(triggerGuide);
        }
    }

    private void GoToCowboyPackageWindowEvent()
    {
        SingletonData < PopupManager > .Instance.ShowWindow < CowboyWindow > ();
    }

    private void reloadHireBtnStatus()
    {
        bool isShowHireRedPoint = false;
        Dictionary < int, CowboyPackageData > cowboyPackageDatas = DataHandler < CowboyPackageDataHandler > .Instance.cowboyPackageDatas;
        foreach (KeyValuePair < int, CowboyPackageData > kvp in cowboyPackageDatas)
        {
            // One package with a positive count is enough, so the loop stops at the first one it
            // finds.
            if (kvp.Value.Count > 0)
            {
                isShowHireRedPoint = true;
                break;
            }
        }

        if (!isShowHireRedPoint)
        {
            // Piece composition is queried only when no package qualified.
            isShowHireRedPoint = DataHandler < CowboyPieceDataHandler > .Instance.hadCanComposePiece();
        }

        _hireBtn.redPoint.visible = isShowHireRedPoint;
    }
}

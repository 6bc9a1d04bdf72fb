/*
 * Main body of the tabbed main screen. Awake wires the bound children to data handlers, click
 * handlers, repeating timers and notifications, and OnDestroy, run from Dispose, removes them
 * again. Red dots on the bottom tab buttons are recomputed from groundNode queries when matching
 * notifications arrive. Tabs change through page.selectedPage, set directly, by the Goto* helpers
 * or by a horizontal swipe. Each sub-tab handler updates the content node, syncs which ground
 * buttons are selected, and calls OnListMove so the ground and top bar follow the new list. The
 * static educationNode points at the live instance from ConstructFromResource until Dispose. An
 * object pool and an auto-collect timer are also owned here; the timer runs only while the
 * component is on stage.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;
using DG.Tweening;
using CommonUI;

namespace EducationUI
{
public partial class EducationNode : IObjectPool
{
    /// <summary>
    /// Set by TradeRewardAnimation to the flown count, but only when the reward key is
    /// "resourceDollar".
    /// </summary>
    public int dollarCount;
    public bool showNpcAnimation;
    public const string GetServerMail = "GetServerMail";
    /// <summary>
    /// Assigned in ConstructFromResource before the base call and cleared in Dispose, so code
    /// running during child construction can already reach this instance.
    /// </summary>
    public static EducationNode educationNode;
    public EducationMainNode educationMainNode;
    /// <summary>
    /// Copied from statusNode.gold.xy and statusNode.dollar.xy once in Awake; later moves of those
    /// nodes are not reflected here.
    /// </summary>
    public static Vector2 coinPos;
    public static Vector2 dollarPos;
    private Spine.Unity.SkeletonAnimation _globalFlash;
    public Spine.Unity.SkeletonAnimation goldIconEffect;
    private float _screenWidth;
    private SwipeGesture _gesture;
    private ConfirmAniNode _confirmAniNode;
    public ProgressBarRoundrect productBar;
    public ProgressBarRoundrect oreBar;
    /// <summary>
    /// Set in Awake from whether guide 51 is complete; AutoCollect does nothing while it is false.
    /// </summary>
    public bool canProduct;
    public const int AlertFoodCount = 100;
    private GObjectPool _pool;
    /// <summary>
    /// When false, OnGestureAction ignores swipes; tab buttons are not affected.
    /// </summary>
    public bool tabSwitchable = true;

    /// <summary>
    /// Names passed to RemoveRegister in OnDestroyNotification. Every name registered in
    /// AwakeNotificationOne and AwakeNotificationTwo appears here; a name added to a Register call
    /// but not to this list is never passed to RemoveRegister. Some names appear twice, which only
    /// repeats the removal.
    /// </summary>
    private static readonly string[] notificationNames = new string[]
    {
        "MantoMileageReload", "BatchUpgradeForemanResultsNotification", "MantoCollectResult",
        "GetDefenseLogListByMessageNotification", "UnlockSystemReloadData", "ResourceDataReload",
        "StorageDataReload", "OreDataReload", "ComplexDataReload", "MaterialDataReload",
        "GetBeatenMessageDefenseLogListNotification", "MailReload", "LocalEmailReload",
        "MantoDataReload", "GuideStepInMantoUnlockAniEndNotification", "MaterialDataReload",
        "GetCupRankDefenseLogListNotification", "GetLeagueDefenseLogListNotification",
        "OreDataReload", "ComplexDataReload", "CompleteTradeResult", "RefreshTradeResult",
        "FuseCompleteResult", "CollectComplexResult", "SpeedUpFuseResult", "AddComplexResult",
        "RequestDataReload", "FriendshipPointLogReload", "AddFriendByShareLink",
        "joinByShareLinkNotification", "ExchangeGroupDataReload", "ExchangeTradeRefreshNotification",
        "RefreshResult", "VipDataReload", "UnlockSystemReloadList", "PassZeroTimeNotification",
        "GetShareRewardNotification", "ShareSuccessNotification", "CompleteOrderResult",
        "AssignForemanResult", "UpgradeForemanNotification", "BatchUpgradeForemanResultsNotification",
        "BackHomeGuideCheckNotification", "BuyProductResult", "PopupWindowOnHideNotification",
        "TimeRewardGetRewardNotification", "TimeRewardHiddenNotification"
    };

    /// <summary>
    /// One refresh per bottom tab button; each one writes only its own tab's red dot.
    /// </summary>
    private void RefreshAlertNode()
    {
        RefreshMantoAlertNode();
        RefreshTradeAlertNode();
        RefreshBarAlertNode();
        RefreshShopAlertNode();
        RefreshMatesAlertNode();
    }

    /// <summary>
    /// The mailbox, depot and manto-bubble queries run for their side effects on the ground even
    /// when the tab dot is not updated. The alert is raised by a mailbox or depot alert, by any
    /// manto whose Status is Unlocked, or, failing those, by a mileage reward that is both
    /// Completed and Unlocked.
    /// </summary>
    public void RefreshMantoAlertNode()
    {
        groundNode.RefreshMantoBubble();
        bool isMailboxAlert = groundNode.RefreshMailboxAlertNode();
        bool isDepotAlert = groundNode.RefreshDepotAlertNode();
        bool isAlert = isMailboxAlert || isDepotAlert;
        foreach (var pair in DataHandler<MantoDataHandler>.Instance.MantoDatas)
        {
            if (pair.Value.Status == MantoStatus.Unlocked)
            {
                isAlert = true;
                break;
            }
        }
        // While the ground mailbox alert node is hidden, the method returns before SetAlert, so
        // the manto tab dot keeps whatever value it last had.
        if (!groundNode.mantoGroundNode.mailBoxButton.mailboxAlertNode.visible)
        {
            return;
        }
        if (!isAlert)
        {
            MileageRewardClaimData claimData = DataHandler<MantoDataHandler>.Instance.MileageRewardData.GetMileageRewardClaimData();
            if (claimData != null && claimData.Completed && claimData.Unlocked)
            {
                isAlert = true;
            }
        }
        SetAlert(mantoTabBtn, isAlert);
    }

    /// <summary>
    /// The battle tab dot mirrors groundNode's bar alert alone.
    /// </summary>
    public void RefreshBarAlertNode()
    {
        bool isAlert = groundNode.RefreshBarAlertNode();
        SetAlert(battleTabBtn, isAlert);
    }

    /// <summary>
    /// Both ground queries always run, because each is evaluated before the OR.
    /// </summary>
    private void RefreshTradeAlertNode()
    {
        bool isTradeAlert = groundNode.RefreshTradeAlertNode();
        bool isFuseAlert = groundNode.RefreshFuseAlertNode();
        SetAlert(tradeTabBtn, isTradeAlert || isFuseAlert);
    }

    /// <summary>
    /// Both queries always run; the weapon tab dot is lit if either the item alert or the west shop
    /// alert is set.
    /// </summary>
    public void RefreshShopAlertNode()
    {
        bool isItemAlert = groundNode.RefreshItemAlertNode();
        bool isWestShopAlert = groundNode.RefreshWestShopAlertNode();
        SetAlert(weaponTabBtn, isItemAlert || isWestShopAlert);
    }

    private void RefreshMatesAlertNode()
    {
        bool isAlert = groundNode.RefreshMatesAlertNode();
        SetAlert(matesTabBtn, isAlert);
    }

    /// <summary>
    /// Each tab button's red dot is simply its redPoint child's visibility.
    /// </summary>
    private void SetAlert(EduTabButton btn, bool isAlert)
    {
        btn.redPoint.visible = isAlert;
    }

    /// <summary>
    /// Flies the icon to the "bag" entry; the defaults shrink the flying copy from full size to
    /// half.
    /// </summary>
    public void BuyObjectAnimation(GObject iconNode, ObjectConfig objectData, float startScale = 1f, float endScale = 0.5f, bool pivotAsAnchor = false, TweenCallback callback = null)
    {
        FlyToEntryButton("bag", iconNode, objectData, startScale, endScale, pivotAsAnchor, callback);
    }

    /// <summary>
    /// Same flight as BuyObjectAnimation, but it targets the "cowboy" entry.
    /// </summary>
    public void BuyCowboyPieceAnimation(GObject iconNode, ObjectConfig objectData, float startScale = 1f, float endScale = 0.5f, bool pivotAsAnchor = false, TweenCallback callback = null)
    {
        FlyToEntryButton("cowboy", iconNode, objectData, startScale, endScale, pivotAsAnchor, callback);
    }

    /// <summary>
    /// Works inside dropEntryList's callback. If the icon's display object is gone or the entry
    /// button cannot be found, the callback runs at once, so callers still continue. Start and end
    /// points are converted into this component's space. The flying copy shrinks to endScale over
    /// locus.delay and is hidden. The entry button waits that same delay, then grows to 1.2× in 0.1
    /// s and back in 0.1 s. The callback follows the bounce, so a delay of 0.8 s fires it at about
    /// 1.0 s.
    /// </summary>
    private void FlyToEntryButton(string entryKey, GObject iconNode, ObjectConfig objectData, float startScale, float endScale, bool pivotAsAnchor, TweenCallback callback)
    {
        entryComboxBox.dropEntryList(() =>
        {
            if (ObjectConvert.isNull(iconNode.displayObject))
            {
                if (callback != null) callback();
                return;
            }
            Vector2 startPos = iconNode.TransformPoint(Vector2.zero, this);
            GButton entryBtn = entryComboxBox.entryListNode.getBtn(entryKey) as GButton;
            if (entryBtn == null)
            {
                if (callback != null) callback();
                return;
            }
            Vector2 endPos = entryBtn.TransformPoint(Vector2.zero, this);
            ObjectLocusNode locus = GlobalController.Instance.SetLocusAnimation(startPos, endPos, objectData, pivotAsAnchor, true, startScale, null);
            GObject flyObj = locus.obj;
            FairyGUIAction.CreateSequence(flyObj, UpdateType.Normal, false)
                .Append(flyObj.DoTweenScale(Vector2.one * endScale, locus.delay, true))
                .SetEase(Ease.InExpo)
                .AppendCallback(FairyGUIAction.hideCallBack(flyObj));
            Sequence bounce = FairyGUIAction.CreateSequence(entryBtn, UpdateType.Normal, false)
                .AppendInterval(locus.delay)
                .Append(entryBtn.DoTweenScale(Vector2.one * 1.2f, 0.1f, true))
                .Append(entryBtn.DoTweenScale(Vector2.one, 0.1f, true));
            if (callback != null)
            {
                bounce.OnComplete(callback);
            }
        });
    }

    /// <summary>
    /// One locus animation runs per unit of count, all from the same start and end points. The
    /// return value is the longest delay, so a caller can wait for the last one to land; a count of
    /// 0 returns 0. The sound timer fires 16 times, 0.05 s apart, whatever the count.
    /// </summary>
    public float TradeRewardAnimation(Vector2 startPos, Vector2 endPos, ObjectConfig objectData, int count)
    {
        float maxDelay = 0f;
        if (objectData.Key == "resourceDollar")
        {
            dollarCount = count;
        }
        for (int i = 0; i < count; i++)
        {
            ObjectLocusNode locus = GlobalController.Instance.SetLocusAnimation(startPos, endPos, objectData, true, false, 0.5f, null);
            maxDelay = Mathf.Max(maxDelay, locus.delay);
        }
        Timers.inst.Add(0.05f, 16, playAddGoldSfx);
        return maxDelay;
    }

    private void playAddGoldSfx(System.Object param = null)
    {
        GameSoundManager.playSFX(CommonDefine.AddGoldSFX, 1f);
    }

    private void StopAnimation()
    {
        FairyGUIAction.stopAllActions(this, false);
    }

    public void NpcUpgradeAnimat()
    {
        // Looks up the transition by name rather than using the bound upgrade field.
        Transition transition = GetTransition("upgrade");
        transition.Play();
    }

    /// <summary>
    /// Each offset is one 1/30 s step in which mantoNode, groundNode and subTopBar move together
    /// via Join. Targets are computed from each node's y when the sequence is built, so offsets are
    /// relative to the starting y rather than cumulative, and the final 0 returns the nodes to it.
    /// The 57 steps run for about 1.9 s.
    /// </summary>
    public void UnlockMantoAnimation()
    {
        float[] offsets = new float[]{0f, -30f, 20f, -30f, 20f, -30f, 20f, -20f, 10f, -20f, 10f, -20f, 10f, -20f, 10f, -20f, 10f, -15f, 5f, -15f, 5f, -12f, 2f, -10f, 0f, -10f, 0f, -8f, 0f, -8f, 0f, -6f, 0f, -6f, 0f, -4f, 0f, 0f, -4f, -4f, 0f, 0f, -2f, -2f, 0f, 0f, 0f, -2f, -2f, -2f, 0f, 0f, 0f, -2f, -2f, -2f, 0f};
        float frameTime = 1f / 30f;
        Sequence shake = FairyGUIAction.CreateSequence(this, UpdateType.Normal, false);
        foreach (float offset in offsets)
        {
            shake.Append(mantoNode.DoTweenMoveY(mantoNode.y + offset, frameTime, true))
                .Join(groundNode.DoTweenMoveY(groundNode.y + offset, frameTime, true))
                .Join(subTopBar.DoTweenMoveY(subTopBar.y + offset, frameTime, true));
        }
    }

    public void GlobalFlashAnimation()
    {
        // Replays "ui1" once on track 0 of the flash animation created in Awake.
        _globalFlash.setAnimationForTrack(0, "ui1", false, 0f);
    }

    /// <summary>
    /// These handlers only keep the selected states of the ground buttons in step. Awake later adds
    /// a second handler to the bar, team, inn and alliance buttons, so one click runs both, with
    /// these added first.
    /// </summary>
    private void SelectedEventController()
    {
        groundNode.tradeGroundNode.fuseNode.fuseButton.onClick.Add(FuseSelectedEvent);
        groundNode.tradeGroundNode.tradeFuseLockNode.fuseLockBtn.onClick.Add(FuseSelectedEvent);
        groundNode.tradeGroundNode.tradeOrderNode.order.onClick.Add(OrderSelectedEvent);
        groundNode.weaponGroundNode.decorationShopBtn.onClick.Add(DecorationShopSelectedEvent);
        groundNode.weaponGroundNode.westShopBtn.onClick.Add(WestShopSelectedEvent);
        groundNode.weaponGroundNode.decorationShopLockBtn.onClick.Add(DecorationShopSelectedEvent);
        groundNode.weaponGroundNode.westShopLockBtn.onClick.Add(WestShopSelectedEvent);
        groundNode.battePrepareGroundNode.barBuildingBtn.onClick.Add(BattleSelectedEvent);
        groundNode.battePrepareGroundNode.teamNode.onClick.Add(TeamSelectedEvent);
        groundNode.matesGroundNode.allianceBtn.onClick.Add(AllianceSelectedEvent);
        groundNode.matesGroundNode.inn.onClick.Add(HolidaySelectedEvent);
    }

    public void FuseSelectedEvent()
    {
        FuseSelectedEventAndReloadNow(true);
    }

    /// <summary>
    /// Does nothing if the trade node is already in "complex". Otherwise it selects both fuse
    /// buttons, clears the order button, posts the guide step, plays the fuse animation, and passes
    /// reloadNow through to SetType.
    /// </summary>
    public void FuseSelectedEventAndReloadNow(bool reloadNow = true)
    {
        if (tradeNode.type == "complex")
        {
            return;
        }
        groundNode.tradeGroundNode.fuseNode.fuseButton.selected = true;
        groundNode.tradeGroundNode.tradeFuseLockNode.fuseLockBtn.selected = true;
        groundNode.tradeGroundNode.tradeOrderNode.order.selected = false;
        NotificationCenter.Default.Post("GuideStepInTouchNpcButtonNotification");
        groundNode.tradeGroundNode.playFuseAniamtion();
        tradeNode.SetType("complex", reloadNow);
        OnListMove();
    }

    /// <summary>
    /// Does nothing if the trade node is already in "order". After switching, it runs both
    /// break-animation checks and the exchange-unlock check; each of these returns early unless the
    /// current page and type match.
    /// </summary>
    public void OrderSelectedEvent()
    {
        if (tradeNode.type == "order")
        {
            return;
        }
        groundNode.tradeGroundNode.fuseNode.fuseButton.selected = false;
        groundNode.tradeGroundNode.tradeFuseLockNode.fuseLockBtn.selected = false;
        NotificationCenter.Default.Post("GuideStepInTouchOrderBoardButtonNotification");
        groundNode.tradeGroundNode.playOrderAnimation();
        tradeNode.SetType("order", true);
        OnListMove();
        CheckPlaySuperExchangeBreakAni();
        CheckPlaySuperOrderBreakAni();
        CheckExchangeUnlockAni();
    }

    /// <summary>
    /// The page switch happens before the early return, so clicking the west shop while already on
    /// that sub-tab still brings the weapon page forward.
    /// </summary>
    public void WestShopSelectedEvent()
    {
        GotoShopEvent();
        if (weaponNode.Tab == WeaponNodeTab.WesternShop)
        {
            return;
        }
        subTopBar.weaponBar.Tab = WeaponTopBar.WestShop;
        weaponNode.Tab = WeaponNodeTab.WesternShop;
        OnListMove();
        groundNode.weaponGroundNode.playWestShopAnimation();
        RefreshShopAlertNode();
    }

    public void DecorationShopSelectedEvent()
    {
        GotoShopEvent();
        // The "isNewUnlockDecoration" flag is cleared and alerts refreshed on every click,
        // including when the decoration sub-tab is already showing.
        Common.SetBoolToUserDefaults(false, "isNewUnlockDecoration");
        RefreshShopAlertNode();
        if (weaponNode.Tab == WeaponNodeTab.Decoration)
        {
            return;
        }
        subTopBar.weaponBar.Tab = WeaponTopBar.DecorationShop;
        weaponNode.Tab = WeaponNodeTab.Decoration;
        OnListMove();
        groundNode.weaponGroundNode.playDecorationAnimation();
    }

    /// <summary>
    /// Paired with TeamSelectedEvent: each one selects its own ground button, deselects the other,
    /// and sets the matching page in the battle top bar.
    /// </summary>
    public void BattleSelectedEvent()
    {
        groundNode.battePrepareGroundNode.teamNode.selected = false;
        groundNode.battePrepareGroundNode.barBuildingBtn.selected = true;
        subTopBar.battlePrepareBar.teamTab.selectedPage = "battleEntrance";
    }

    public void TeamSelectedEvent()
    {
        groundNode.battePrepareGroundNode.teamNode.selected = true;
        groundNode.battePrepareGroundNode.barBuildingBtn.selected = false;
        subTopBar.battlePrepareBar.teamTab.selectedPage = "hero";
    }

    /// <summary>
    /// The alliance and inn buttons act as a two-way choice; each handler clears the other's
    /// selection.
    /// </summary>
    public void AllianceSelectedEvent()
    {
        groundNode.matesGroundNode.inn.selected = false;
    }

    public void HolidaySelectedEvent()
    {
        groundNode.matesGroundNode.allianceBtn.selected = false;
    }

    public void CreateShowNpcDialog()
    {
    }

    public void ShowNpcDialogResetView(string title)
    {
    }

    public void PlayShowNpcDialog(TweenCallback onComplete = null)
    {
    }

    public void PlayHideNpcDialog(TweenCallback onComplete = null)
    {
    }

    public void HideNpcDialog()
    {
    }

    /// <summary>
    /// Maps a page name to its content node; any name not in the five cases returns null.
    /// </summary>
    public GComponent GetChildByTabPage(string tabPage)
    {
        switch (tabPage)
        {
            case "manto":
                return mantoNode;
            case "trade":
                return tradeNode;
            case "battle":
                return battlePrepareNode;
            case "weapon":
                return weaponNode;
            case "mates":
                return matesNode;
        }
        return null;
    }

    public override void ConstructFromResource()
    {
        Common.PropertyTestLog("Profile EducationNode ConstructFromResource ");
        // Set before the base call so the static is usable during child construction. Awake runs
        // after it because the bound fields only exist once base construction is done.
        educationNode = this;
        base.ConstructFromResource();
        Common.PropertyTestLog("Profile EducationNode base ConstructFromResource ");
        Awake();
    }

    public override void Dispose()
    {
        Debug.Log("EducationNode Dispose");
        // Teardown runs before base.Dispose while the children still exist, and both references
        // are cleared so nothing keeps reaching the disposed node.
        OnDestroy();
        educationNode = null;
        educationMainNode = null;
        base.Dispose();
    }

    /// <summary>
    /// Order matters here: touch setup (AwakeForTouch) sets currentList before anything calls
    /// OnListMove, checkUnlockTab builds _obj before any unlock animation reads it, and the alerts
    /// are computed once before the notifications that keep them current are registered.
    /// </summary>
    private void Awake()
    {
        AwakeTimeReward();
        // Pooled objects are parented under this component's container transform.
        _pool = new GObjectPool(container.cachedTransform);
        onAddedToStage.Add(AddedToStage);
        onRemovedFromStage.Add(RemovedFromStage);
        canProduct = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51);

        // The order bubble gets its localized title here and is handed to groundNode, which then
        // owns showing it.
        AlertBubbleNode orderBubble = tradeAlertNode as AlertBubbleNode;
        orderBubble.aniNode.titleLabel.text = Common.LocalizedStringForKey("orderalertbubble", true);
        groundNode.orderBubble = orderBubble;
        AlertBubbleNode mantoBubble = mantoAlertNode as AlertBubbleNode;
        groundNode.mantoBubble = mantoBubble;
        mantoBubble.aniNode.titleLabel.text = Common.LocalizedStringForKey("openManto", true);
        Common.PropertyTestLog("Profile EducationNode Awake ");

        AwakeForTouch();
        Common.PropertyTestLog("Profile EducationNode AwakeForTouch ");
        SelectedEventController();
        Common.PropertyTestLog("Profile EducationNode SelectedEventController ");
        RefreshAlertNode();
        AwakeNotificationOne();
        Common.PropertyTestLog("Profile EducationNode RefreshAlertNode ");

        boostBtn.onClick.Add(BoostBtnEvent);
        goldBoostBtn.onClick.Add(GoldBoostBtnEvent);
        vipNode.onClick.Add(vipBtnEvent);
        battleTabBtn.onClick.Add(playBarSFX);
        battleTabBtn.onTouchBegin.Add(battleTabTouchEvent);
        tradeTabBtn.onClick.Add(playTradeSFX);
        tradeTabBtn.onTouchBegin.Add(tradeTabTouchEvent);
        weaponTabBtn.onClick.Add(playShopSFX);
        weaponTabBtn.onTouchBegin.Add(weaponTabTouchEvent);
        weaponTabBtn.onClick.Add(weaponTabBtnEvent);
        mantoTabBtn.onClick.Add(mantoTabEvent);
        mantoTabBtn.onTouchBegin.Add(mantoTabTouchEvent);
        matesTabBtn.onTouchBegin.Add(matesTabTouchEvent);
        testBtn.onClick.Add(TestBtnEvent);
        testBtn.visible = CommonConfig.supportTestTool;

        // The confirm node and both bars are recast to their concrete types; later code writes
        // their extra members without null checks.
        _confirmAniNode = confirmNode as ConfirmAniNode;
        productBar = productProgressBar as ProgressBarRoundrect;
        oreBar = oreProgressBar as ProgressBarRoundrect;
        productBar.countLabel.visible = true;
        oreBar.countLabel.visible = true;

        tradeNode.tradeTopBar = subTopBar.tradeBar;
        tradeNode.tradeType = "trade";
        weaponNode.weaponTopBar = subTopBar.weaponBar;
        battlePrepareNode.Tab = BattlePrepareNodeTab.BattleEntrance;
        // Captured once for reward flights; they are in statusNode's own coordinates.
        coinPos = statusNode.gold.xy;
        dollarPos = statusNode.dollar.xy;

        subTopBar.tradeBar.tradeTab.onClick.Add(TradeTabEvent);
        subTopBar.tradeBar.exchangeTab.onClick.Add(ExchangeTabEvent);
        subTopBar.tradeBar.juniorBtn.onClick.Add(JuniorTabEvent);
        subTopBar.tradeBar.seniorBtn.onClick.Add(SeniorTabEvent);
        subTopBar.tradeBar.masterBtn.onClick.Add(MasterTabEvent);
        subTopBar.shareBtn.onClick.Add(shareBtnEvent);
        subTopBar.shareBtn.visible = false;

        MatesTab matesTab = subTopBar.matesBar.matesTab;
        matesTab.addButton.onClick.Add(AddBtnEvent);
        matesTab.listButton.onClick.Add(ListBtnEvent);
        matesTab.requestButton.onClick.Add(RequestBtnEvent);

        groundNode.battePrepareGroundNode.barBuildingBtn.onClick.Add(BarEvent);
        groundNode.battePrepareGroundNode.teamNode.onClick.Add(HeroTapEvent);
        groundNode.mantoGroundNode.depot.onClick.Add(StorageBtnEvent);
        groundNode.mantoGroundNode.mailBoxButton.onClick.Add(EmailBoxEvent);
        groundNode.matesGroundNode.inn.onClick.Add(HolidayButtonEvent);
        groundNode.matesGroundNode.allianceBtn.onClick.Add(AllianceButtonEvent);
        groundNode.tradeGroundNode.tradeFuseLockNode.onClick.Add(playTradeSFX);
        groundNode.tradeGroundNode.fuseNode.onClick.Add(playTradeSFX);
        Common.PropertyTestLog("Profile EducationNode AddEvent ");

        groundNode.ReloadNPC();
        Common.PropertyTestLog("Profile EducationNode ReloadNPC ");
        checkUnlockTab();
        Common.PropertyTestLog("Profile EducationNode checkUnlockTab ");

        mantoTabBtn.visible = true;
        vipGroup.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("vip");

        // The gold icon effect is created without a parent graph, then added under the gold node
        // and placed at the resource icon's position with a centred pivot.
        _globalFlash = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_217", 2f, globalFlashGraph);
        goldIconEffect = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_213", 1f, null);
        statusNode.gold.AddChild(goldIconEffect.graph);
        goldIconEffect.graph.pivot = new Vector2(0.5f, 0.5f);
        goldIconEffect.graph.position = statusNode.GoldNode.resourceIcon.position;
        Common.PropertyTestLog("Profile EducationNode goldIconEffect ");

        // Width is read once here and used for the swipe threshold of a quarter screen.
        _screenWidth = actualWidth;
        _gesture = new SwipeGesture(this);
        _gesture.onAction.Add(OnGestureAction);
        Common.PropertyTestLog("Profile EducationNode _gesture ");

        // The weapon page starts on the west shop, with the top bar and ground animation set to
        // match.
        subTopBar.weaponBar.Tab = WeaponTopBar.WestShop;
        weaponNode.Tab = WeaponNodeTab.WesternShop;
        groundNode.weaponGroundNode.playWestShopAnimation();
        ReloadDepotProgressBar();

        // When unlocked, the boost button slides in with leftTra at start; ShowBoostBtn does the
        // same later when the unlock arrives while the screen is open.
        if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("boost"))
        {
            boostBtn.visible = false;
        }
        else
        {
            boostBtn.visible = true;
            leftTra.Play();
        }
        if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("eventPackEntry"))
        {
            eventPackBtn.visible = false;
        }
        else
        {
            ReloadEventPackBtn();
            eventPackTra.Play();
        }

        groundNode.tradeGroundNode.tradeOrderNode.tradeType = "trade";
        // Visibility here follows the unlock state; horizontal placement comes from
        // upgradeTopBtnsPos below, and both are recomputed on UnlockSystemReloadData.
        freeAdRewardBtn.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("adFreeRewards");
        dailyRewardBtn.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("dailyReward");
        inviteRewardBtn.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("inviteEntry");
        fbShareBtn.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("shareCriminal");
        faqBtn.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("faqEntry");
        chatBtn.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("chat");

        AwakeNotificationTwo();
        // Repeat 0 makes both timers run until OnDestroy removes them: boost every 3 s, tab-unlock
        // nudge every 1 s.
        Timers.inst.Add(3f, 0, updateBoost);
        Timers.inst.Add(1f, 0, CheckUnlockTab);
        vipNodeReload();
        checkShowEntryComboxBoxBtn();
        upgradeTopBtnsPos();
        CheckTouchMantoOre();
        // Until guide 51 completes, the NPC button stays hidden and the newbie mask covers the
        // screen.
        if (!DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51))
        {
            groundNode.npcButton.visible = false;
            newbieGuideMask.visible = true;
        }
        CheckSwitchTradeOrder();
        subTopBarSetEvent();
    }

    /// <summary>
    /// Jumps to the trade order view on open, but only when the trade tab is unlocked and guide 51
    /// is complete. It goes through the static, which is this instance after ConstructFromResource.
    /// </summary>
    private void CheckSwitchTradeOrder()
    {
        if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("tradeTab") && DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51))
        {
            educationNode.GotoTradeOrderEvent();
        }
    }

    /// <summary>
    /// Unlocked buttons are packed left to right into the five slot x positions in list order, and
    /// locked ones are skipped. For example, with inviteEntry and adFreeRewards locked, dailyReward
    /// takes slot 1, shareCriminal slot 2 and chat slot 3. Only x changes, and five keys against
    /// five slots means the index stays in range.
    /// </summary>
    private void upgradeTopBtnsPos()
    {
        string[] systemKeys = new string[]{"dailyReward", "inviteEntry", "adFreeRewards", "shareCriminal", "chat"};
        float[] positions = new float[]{topBtnPos1.x, topBtnPos2.x, topBtnPos3.x, topBtnPos4.x, topBtnPos5.x};
        int slot = 0;
        foreach (string key in systemKeys)
        {
            if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(key))
            {
                continue;
            }
            if (key == "dailyReward")
            {
                dailyRewardBtn.x = positions[slot];
            }
            else if (key == "inviteEntry")
            {
                inviteRewardBtn.x = positions[slot];
            }
            else if (key == "adFreeRewards")
            {
                freeAdRewardBtn.x = positions[slot];
            }
            else if (key == "shareCriminal")
            {
                fbShareBtn.x = positions[slot];
            }
            else if (key == "chat")
            {
                chatBtn.x = positions[slot];
            }
            slot++;
        }
    }

    private void checkShowEntryComboxBoxBtn()
    {
        entryComboxBox.visible = entryComboxBox.canShowBtn();
    }

    /// <summary>
    /// The product bar shows complex plus material counts against the product storage limit; the
    /// ore bar uses the ore display count against the ore limit. For example, 300 + 200 with a
    /// limit of 1000 fills half the product bar.
    /// </summary>
    public void ReloadDepotProgressBar()
    {
        long complexCount = DataHandler<ComplexDataHandler>.Instance.GetTotalCount();
        long materialCount = DataHandler<MaterialDataHandler>.Instance.GetTotalCount();
        long productCount = complexCount + materialCount;
        long limit = DataHandler<StorageDataHandler>.Instance.GetCacheData(StorageId.product).Limit;
        productBar.max = limit;
        productBar.value = productCount;
        productBar.countLabel.text = ObjectConvert.toMPString(productCount);

        long oreCount = DataHandler<OreDataHandler>.Instance.GetDisplayTotalCount();
        limit = DataHandler<StorageDataHandler>.Instance.GetCacheData(StorageId.ore).Limit;
        oreBar.max = limit;
        oreBar.value = oreCount;
        oreBar.countLabel.text = ObjectConvert.toMPString(oreCount);
    }

    /// <summary>
    /// Fired by a one-shot 2 s timer after the boost unlock arrives; it checks the unlock again
    /// before animating.
    /// </summary>
    private void ShowBoostBtn(System.Object param = null)
    {
        if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("boost"))
        {
            leftTra.Play();
            boostBtn.visible = true;
        }
    }

    private void ShowEventPackBtn(System.Object param = null)
    {
        if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("eventPackEntry"))
        {
            eventPackTra.Play();
            ReloadEventPackBtn();
        }
    }

    /// <summary>
    /// The button stays visible only while the pack's buy count is below its limit; a limit of 1
    /// with one purchase hides it.
    /// </summary>
    private void ReloadEventPackBtn()
    {
        GiftPackData packData = DataHandler<GiftPackDataHandler>.Instance.GetCacheData(11001);
        eventPackBtn.visible = packData.BuyCount < packData.Config.BuyLimit;
    }

    private void AddedToStage()
    {
        AddCollectTimer();
    }

    private void RemovedFromStage()
    {
        RemoveCollectTimer();
    }

    /// <summary>
    /// Removing before adding leaves exactly one repeating AutoCollect timer at CollectInterval.
    /// </summary>
    public void AddCollectTimer()
    {
        Timers.inst.Remove(AutoCollect);
        Timers.inst.Add(MantoDataHandler.CollectInterval, 0, AutoCollect);
    }

    public void RemoveCollectTimer()
    {
        Timers.inst.Remove(AutoCollect);
    }

    /// <summary>
    /// Skips when production is not allowed yet, the display object is gone or disposed, or a
    /// battle is in control. Collect type is "resource" unless auto-line support is on, which
    /// passes null. One WebCollect is sent only if at least one activated manto collected.
    /// </summary>
    private void AutoCollect(System.Object param = null)
    {
        if (!canProduct)
        {
            return;
        }
        if (displayObject == null || displayObject.isDisposed)
        {
            return;
        }
        if (GlobalController.Instance.controlType == GlobalControlType.Battle)
        {
            return;
        }
        bool hasCollected = false;
        string collectType = "resource";
        if (CommonConfig.supportAutoLine)
        {
            collectType = null;
        }
        foreach (MantoData mantoData in mantoNode.activatedMantoDatas)
        {
            if (mantoData.Collect(true, collectType))
            {
                hasCollected = true;
            }
        }
        if (hasCollected)
        {
            DataHandler<MantoDataHandler>.Instance.WebCollect();
        }
    }

    private void OnDestroy()
    {
        onAddedToStage.Remove(AddedToStage);
        onRemovedFromStage.Remove(RemovedFromStage);
        // RemovedFromStage is called directly so the collect timer stops whether or not a
        // removed-from-stage event arrives.
        RemovedFromStage();
        RemoveTimeReward();
        _pool.Clear();
        Timers.inst.Remove(unlockUpdate);
        Timers.inst.Remove(updateBoost);
        Timers.inst.Remove(CheckUnlockTab);
        Timers.inst.Remove(RemainAddForemanTimers);
        Timers.inst.Remove(RemindToTouchMantoOreTriggerTimers);
        // The NPC dialog exists only after an unlock animation's prepare step, so it is disposed
        // only if it was created.
        if (!ObjectConvert.isNull(_npcDialogNode))
        {
            _npcDialogNode.Dispose();
        }
        OnDestroyNotification();
        StopAnimation();
    }

    /// <summary>
    /// The drop animation plays only when the type actually changes; OnListMove always re-syncs the
    /// ground and top bar with the list.
    /// </summary>
    public void TradeTabEvent()
    {
        if (tradeNode.tradeType != "trade")
        {
            tradeNode.tradeType = "trade";
            groundNode.tradeGroundNode.tradeOrderNode.PlayDropTradeBgAni("trade");
        }
        OnListMove();
    }

    public void ExchangeTabEvent()
    {
        NotificationCenter.Default.Post("GuideStepInTouchExchangeTabNotification");
        if (tradeNode.tradeType != "exchange")
        {
            tradeNode.tradeType = "exchange";
            groundNode.tradeGroundNode.tradeOrderNode.PlayDropTradeBgAni("exchange");
        }
        OnListMove();
    }

    /// <summary>
    /// Junior, senior and master set fuseLevel to 1, 2 and 3, and each selects its own top-bar
    /// button.
    /// </summary>
    public void JuniorTabEvent()
    {
        tradeNode.fuseLevel = 1;
        subTopBar.tradeBar.juniorBtn.selected = true;
        OnListMove();
    }

    public void SeniorTabEvent()
    {
        tradeNode.fuseLevel = 2;
        subTopBar.tradeBar.seniorBtn.selected = true;
        OnListMove();
    }

    public void MasterTabEvent()
    {
        tradeNode.fuseLevel = 3;
        subTopBar.tradeBar.masterBtn.selected = true;
        OnListMove();
    }

    public void StorageBtnEvent()
    {
        groundNode.mantoGroundNode.playDetopAnimation();
        StorageWindow window = new StorageWindow(StorageId.ore);
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }

    public void EmailBoxEvent()
    {
        groundNode.mantoGroundNode.playEmailBoxAnimation();
    }

    /// <summary>
    /// Add, list and request each set the mates tab page and reload the friends list under the same
    /// key.
    /// </summary>
    public void AddBtnEvent()
    {
        subTopBar.matesBar.matesTab.skillType.selectedPage = "add";
        matesNode.ReloadList("add");
        OnListMove();
    }

    public void ListBtnEvent()
    {
        subTopBar.matesBar.matesTab.skillType.selectedPage = "list";
        matesNode.ReloadList("list");
        OnListMove();
    }

    public void RequestBtnEvent()
    {
        subTopBar.matesBar.matesTab.skillType.selectedPage = "request";
        matesNode.ReloadList("request");
        OnListMove();
    }

    /// <summary>
    /// Picks the boost window tab. It is 0 when the cowboyUpgrade pack is unlocked and has entries;
    /// otherwise 1 when a growth pack is current; otherwise 0 when the decoration pack is unlocked
    /// and has entries; otherwise 4. For example, with no cowboy pack and growth pack 0 but a
    /// decoration pack, it opens tab 0.
    /// </summary>
    private void BoostBtnEvent()
    {
        int tabIndex = 4;
        GiftPackData cowboyPack = DataHandler<GiftPackDataHandler>.Instance.GetLimitPackData("cowboyUpgrade");
        GiftPackData decorationPack = DataHandler<GiftPackDataHandler>.Instance.GetLimitPackData("decoration");
        int growthPack = DataHandler<GiftPackDataHandler>.Instance.GetCurrentGrowthPack("levelGrowth");

        bool hasCowboyPack = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("giftPack", ObjectConvert.toString(cowboyPack.Id, null));
        if (hasCowboyPack)
        {
            hasCowboyPack = DataHandler<GiftPackDataHandler>.Instance.GetLimitPackByType("cowboyUpgrade").Count > 0;
        }

        if (hasCowboyPack)
        {
            tabIndex = 0;
        }
        else if (growthPack != 0)
        {
            tabIndex = 1;
        }
        else
        {
            bool hasDecorationPack = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("giftPack", ObjectConvert.toString(decorationPack.Id, null));
            if (hasDecorationPack)
            {
                hasDecorationPack = DataHandler<GiftPackDataHandler>.Instance.GetLimitPackByType("decoration").Count > 0;
            }
            if (hasDecorationPack)
            {
                tabIndex = 0;
            }
        }
        BoostWindow window = new BoostWindow(tabIndex);
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }

    private void GoldBoostBtnEvent()
    {
        SingletonData<PopupManager>.Instance.ShowWindow<FacebookGoldBoostWindow>();
    }

    public void MoveMantoList(float endPos)
    {
        mantoNode.list.scrollPane.SetPosY(endPos, false);
    }

    /// <summary>
    /// Swipes with more than 400 of vertical travel are ignored. Swiping right by more than a
    /// quarter of the width goes to the previous page; swiping left goes to the next one, but only
    /// if that tab's unlock key passes its unlock and guide checks, and otherwise the locked window
    /// is shown. With a width of 1080 the threshold is 270.
    /// </summary>
    private void OnGestureAction()
    {
        if (!tabSwitchable || DataHandler<GuideDataHandler>.Instance.IsGuiding || unlockEffectStatus == UnlockEffectStatus.GuideClick)
        {
            return;
        }
        Controller tabController = educationNode.page;
        int lastIndex = tabController.pageCount - 1;
        if (Mathf.Abs(_gesture.position.y) > 400f)
        {
            return;
        }
        if (tabController.selectedIndex > 0 && _gesture.position.x > _screenWidth / 4f)
        {
            tabController.selectedIndex--;
        }
        else if (tabController.selectedIndex < lastIndex && _gesture.position.x < -_screenWidth / 4f)
        {
            // unlockTabSystem is indexed by page index, so its order must match the controller's
            // page order.
            string nextTab = DataHandler<UnlockSystemDataHandler>.Instance.unlockTabSystem[tabController.selectedIndex + 1];
            if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(nextTab))
            {
                ShowWindow(nextTab);
                return;
            }
            if (nextTab == "tradeTab")
            {
                if (!DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51))
                {
                    ShowWindow(nextTab);
                    return;
                }
            }
            else if (nextTab == "battleTab" && !DataHandler<GuideDataHandler>.Instance.GetGuideComplete(31))
            {
                ShowWindow(nextTab);
                return;
            }
            tabController.selectedIndex++;
        }
    }

    /// <summary>
    /// A tab counts as unlocked only if the system is unlocked and, for trade and battle, guides 51
    /// and 31 are complete. When it is locked, the TabLockedWindow opens; the return value reports
    /// the result.
    /// </summary>
    private bool ShowWindow(string status)
    {
        bool isUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(status);
        GuideDataHandler guideData = DataHandler<GuideDataHandler>.Instance;
        if (!guideData.GetGuideComplete(51) && status == "tradeTab")
        {
            isUnlock = false;
        }
        if (!guideData.GetGuideComplete(31) && status == "battleTab")
        {
            isUnlock = false;
        }
        if (!isUnlock)
        {
            TabLockedWindow window = new TabLockedWindow(status);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }
        return isUnlock;
    }

    public void PlayConfirmAni(string str, float y)
    {
        _confirmAniNode.showAni.Stop();
        _confirmAniNode.visible = true;
        _confirmAniNode.tipsLabel.text = str;
        // The caller passes y in screen pixels, which is rescaled to this component's height; with
        // a screen of 1920, a height of 1334 and y 960, the node lands at 667.
        y = y / Screen.height * height;
        _confirmAniNode.y = y;
        // Stopping first lets a second call restart the animation; the hook hides the node when
        // the transition reaches its "hide" label.
        _confirmAniNode.showAni.Play();
        _confirmAniNode.showAni.SetHook("hide", () => { _confirmAniNode.visible = false; });
    }

    private void TestBtnEvent()
    {
        if (CommonConfig.supportTestTool)
        {
            TestWindow window = SingletonData<PopupManager>.Instance.ShowWindow<TestWindow>();
            window.mainNode.eduNode = educationNode;
        }
    }

    public void MoveToTab(string tab)
    {
        page.selectedPage = tab;
    }

    /// <summary>
    /// The pending boost flag is consumed only when no guide runs and no popup window is on top, so
    /// a pending boost waits until windows close.
    /// </summary>
    private void updateBoost(System.Object param = null)
    {
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            return;
        }
        if (DataHandler<BoostDataHandler>.Instance.isShowBoost)
        {
            IPopupWindow topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
            if (topWindow != null)
            {
                return;
            }
            SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.BoostNode);
            SingletonData<PopupManager>.Instance.CheckBoostNode();
            DataHandler<BoostDataHandler>.Instance.isShowBoost = false;
        }
    }

    private void CheckGuideCollectCoins()
    {
    }

    /// <summary>
    /// Each second until guide 51 completes, it posts the trade-tab unlock guide step, but only
    /// while no guide runs and the manto page is showing.
    /// </summary>
    private void CheckUnlockTab(System.Object param = null)
    {
        if (DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51))
        {
            return;
        }
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            return;
        }
        if (page.selectedPage != "manto")
        {
            return;
        }
        NotificationCenter.Default.Post("GuideStepUnlockTradeTabNotification");
    }

    private void playBarSFX()
    {
        NotificationCenter.Default.Post("GuideStepInTouchBarTabNotification");
        GameSoundManager.playSFX(CommonDefine.BarBGMSFX, 1f);
    }

    private void playTradeSFX()
    {
        // Trade sound plays only when the trade bar's status page is "fuse".
        if (subTopBar.tradeBar.status.selectedPage == "fuse")
        {
            GameSoundManager.playSFX(CommonDefine.TradeBGMSFX, 1f);
        }
    }

    private void playShopSFX()
    {
        NotificationCenter.Default.Post("GuidStepInTouchShopTabNotification");
        GameSoundManager.playSFX(CommonDefine.ShopBGMSFX, 1f);
    }

    /// <summary>
    /// During guide 20 the weapon tab opens straight to decoration. Otherwise, when the ground has
    /// no click handler added, the west shop is unlocked and the refresh flag is set, the flag is
    /// rewritten from CheckCanBuy and the west shop is selected.
    /// </summary>
    private void weaponTabBtnEvent()
    {
        GuideDataHandler guideData = DataHandler<GuideDataHandler>.Instance;
        if (guideData.IsGuiding && guideData.CurrentGuideData != null && guideData.CurrentGuideData.GuideConfig.Id == 20)
        {
            DecorationShopSelectedEvent();
            return;
        }
        if (!groundNode.isAddClickEvent)
        {
            bool isWestShopUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("westShop");
            if (isWestShopUnlock && Common.BoolFromUserDefaults("wasRefreshWestShop"))
            {
                Common.SetBoolToUserDefaults(DataHandler<WestShopDataHandler>.Instance.CheckCanBuy(), "wasRefreshWestShop");
                WestShopSelectedEvent();
                RefreshShopAlertNode();
            }
        }
    }

    public void ScrollToTop(TweenCallback callback)
    {
        // The getter and setter read currentList on every step, so a tab change during the 0.4 s
        // tween moves the new list; SetTarget(this) makes this component the DOTween target.
        DOTween.To(() => currentList.scrollPane.posY, x => currentList.scrollPane.SetPosY(x, false), 0f, 0.4f)
            .OnComplete(callback)
            .SetTarget(this);
    }

    private void mantoTabEvent()
    {
        NotificationCenter.Default.Post("GuideStepInTouchMantoTabNotification");
        // Outside guides, the list scrolls to the first manto that can be unlocked, if
        // GetCanUnlockMantoId returns a non-zero id.
        if (!DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            DataHandler<MantoDataHandler>.Instance.MileageRewardData.GetMileageRewardClaimData();
            int mantoId = DataHandler<MantoDataHandler>.Instance.GetCanUnlockMantoId();
            if (mantoId != 0)
            {
                mantoNode.ScrollToCentre(mantoId, null);
            }
        }
    }

    /// <summary>
    /// Touching the tab that is already selected plays that tab's bottom-node animation; on any
    /// other page it does nothing.
    /// </summary>
    private void battleTabTouchEvent()
    {
        if (page.selectedPage != "battle") return;
        bottomNode.battleAni.Play();
    }

    private void tradeTabTouchEvent()
    {
        if (page.selectedPage != "trade") return;
        bottomNode.orderAni.Play();
    }

    private void weaponTabTouchEvent()
    {
        if (page.selectedPage != "weapon") return;
        bottomNode.shopAni.Play();
    }

    private void mantoTabTouchEvent()
    {
        if (page.selectedPage != "manto") return;
        bottomNode.mantoAni.Play();
    }

    private void matesTabTouchEvent()
    {
        if (page.selectedPage != "mates") return;
        bottomNode.matesAni.Play();
    }

    private void vipNodeReload()
    {
        VipScoreData scoreData = DataHandler<VipDataHandler>.Instance.GetVipScoreData();
        VipIconNode iconNode = vipNode as VipIconNode;
        iconNode.reload(scoreData.Level);
    }

    private void vipBtnEvent()
    {
        VipBenefitWindow window = new VipBenefitWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }

    private void shareBtnEvent()
    {
    }

    /// <summary>
    /// Shows the "reward" state until today's share count equals the configured limit, and labels
    /// the first reward of the share reward as "X" plus its formatted count.
    /// </summary>
    private void reloadFbBtn()
    {
        int rewardCount = DataHandler<ShareDataHandler>.Instance.shareRewardCount;
        ButtonUI.FBButton1 shareButton = subTopBar.shareBtn as ButtonUI.FBButton1;
        shareButton.status.selectedPage = rewardCount != ConfigHandler<CommonDataHandler>.Instance.fbShareRewardLimitCount ? "reward" : "none";
        RewardConfig rewardConfig = ConfigHandler<RewardDataHandler>.Instance.GetRewardConfig(ConfigHandler<CommonDataHandler>.Instance.fbShareReward);
        ObjectKeyCount firstReward = rewardConfig.FirstReward;
        ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(firstReward.Key);
        shareButton.rewardIcon.icon = objectConfig.Url;
        shareButton.rewardCount.text = string.Format("X{0}", ObjectConvert.toMPString(firstReward.Count));
    }

    /// <summary>
    /// On day rollover, once guide 28 is complete and daily reward is unlocked, it clears today's
    /// check-in and triggers the daily reward popup.
    /// </summary>
    private void zeroRefreshDailyReward()
    {
        if (!DataHandler<GuideDataHandler>.Instance.GetGuideComplete(28))
        {
            return;
        }
        if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("dailyReward"))
        {
            return;
        }
        DataHandler<CheckInRewardDataHandler>.Instance.getCheckInRewardData().CheckIn = false;
        SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.DailyRewardNode);
        SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
    }

    /// <summary>
    /// Defense-log replies refresh the battle dot only if the HTTP reply has ErrorCode 0 and the
    /// given system is unlocked.
    /// </summary>
    private void OnDefenseLogResult(NotificationMessage msg, string systemKey)
    {
        GameHTTP.HTTPMessage message = msg.UserInfo as GameHTTP.HTTPMessage;
        if (message.ErrorCode != 0)
        {
            return;
        }
        if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(systemKey))
        {
            return;
        }
        RefreshBarAlertNode();
    }

    private void AwakeNotificationOne()
    {
        NotificationCenter.Default.Register("MantoMileageReload", this, msg => RefreshMantoAlertNode());
        NotificationCenter.Default.Register("MailReload", this, msg => RefreshMantoAlertNode());
        NotificationCenter.Default.Register("LocalEmailReload", this, msg => RefreshMantoAlertNode());
        NotificationCenter.Default.Register("MantoDataReload", this, msg =>
        {
            RefreshMantoAlertNode();
            CheckHasToRemainAddForeman();
            CheckHasToRemainUpgradeForeman();
        });
        NotificationCenter.Default.Register("GuideStepInMantoUnlockAniEndNotification", this, msg =>
        {
            // The manto id arrives in Source. A match in the starter-pack list raises the
            // hire-pack popup flag, and a match with the next-day reward manto queues that tip.
            int mantoId = ObjectConvert.toInt(msg.Source, 0);
            foreach (var starterPackMantoId in ConfigHandler<CommonDataHandler>.Instance.popupStarterPackMantoIdList)
            {
                if (ObjectConvert.toInt(starterPackMantoId, 0) == mantoId && !SingletonData<PopupManager>.Instance.HasToPopupCowboyHirePackWindow)
                {
                    SingletonData<PopupManager>.Instance.HasToPopupCowboyHirePackWindow = true;
                }
            }
            if (mantoId == ConfigHandler<CommonDataHandler>.Instance.nextDayRewardMantoId)
            {
                SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.NextDayRewardTips);
            }
        });
        NotificationCenter.Default.Register("MaterialDataReload", this, msg => RefreshMantoAlertNode());
        NotificationCenter.Default.Register("GetCupRankDefenseLogListNotification", this, msg => OnDefenseLogResult(msg, "cupRank"));
        NotificationCenter.Default.Register("GetDefenseLogListByMessageNotification", this, msg => OnDefenseLogResult(msg, "cupRank"));
        NotificationCenter.Default.Register("GetLeagueDefenseLogListNotification", this, msg => OnDefenseLogResult(msg, "league"));
        NotificationCenter.Default.Register("GetBeatenMessageDefenseLogListNotification", this, msg =>
        {
            if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("league"))
            {
                return;
            }
            RefreshBarAlertNode();
        });
        NotificationCenter.Default.Register("ExchangeGroupDataReload", this, msg => RefreshTradeAlertNode());
        NotificationCenter.Default.Register("ExchangeTradeRefreshNotification", this, msg => RefreshTradeAlertNode());
        NotificationCenter.Default.Register("OreDataReload", this, msg => RefreshTradeAlertNode());
        NotificationCenter.Default.Register("ComplexDataReload", this, msg => RefreshTradeAlertNode());
        NotificationCenter.Default.Register("CompleteTradeResult", this, msg => RefreshTradeAlertNode());
        NotificationCenter.Default.Register("RefreshTradeResult", this, msg => RefreshTradeAlertNode());
        NotificationCenter.Default.Register("CompleteOrderResult", this, msg => RefreshTradeAlertNode());
        NotificationCenter.Default.Register("FuseCompleteResult", this, msg =>
        {
            // While the ground already shows the fuse alert, fuse completions skip the trade
            // refresh.
            if (groundNode.isFuseAlert)
            {
                return;
            }
            RefreshTradeAlertNode();
        });
        NotificationCenter.Default.Register("CollectComplexResult", this, msg => RefreshTradeAlertNode());
        NotificationCenter.Default.Register("SpeedUpFuseResult", this, msg => RefreshTradeAlertNode());
        NotificationCenter.Default.Register("AddComplexResult", this, msg => RefreshTradeAlertNode());
        NotificationCenter.Default.Register("RefreshResult", this, msg => RefreshShopAlertNode());
        NotificationCenter.Default.Register("RequestDataReload", this, msg =>
        {
            // Five or more pending friend requests trigger the request popup unless the
            // "ShowFriendRequest" user default is set; the mates dot is refreshed either way.
            if (DataHandler<FriendDataHandler>.Instance.RequestDatas.Count >= 5)
            {
                if (!Common.BoolFromUserDefaults("ShowFriendRequest"))
                {
                    SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.FriendRequest);
                    SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
                }
            }
            RefreshMatesAlertNode();
        });
        NotificationCenter.Default.Register("FriendshipPointLogReload", this, msg => RefreshMatesAlertNode());
        NotificationCenter.Default.Register("GetShareRewardNotification", this, msg => reloadFbBtn());
        NotificationCenter.Default.Register("MantoCollectResult", this, msg => CheckGuideCollectCoins());
        NotificationCenter.Default.Register("BatchUpgradeForemanResultsNotification", this, msg =>
        {
            // Screen.height / 2 is the vertical centre in screen pixels, which PlayConfirmAni
            // rescales.
            PlayConfirmAni(Common.LocalizedStringForKey("batchUpgradeForemanSuccess", true), Screen.height / 2f);
        });
        NotificationCenter.Default.Register("TimeRewardGetRewardNotification", this, msg => TimeRewardResults(msg));
    }

    private void AwakeNotificationTwo()
    {
        NotificationCenter.Default.Register("UnlockSystemReloadData", this, msg =>
        {
            // Every unlock re-evaluates the time reward, top-bar buttons, slot positions and entry
            // visibility; the key in Source then selects extra work.
            string systemKey = ObjectConvert.toString(msg.Source, null);
            reloadTimeRewardView();
            subTopBarSetEvent();
            upgradeTopBtnsPos();
            UnlockSystemDataHandler unlockData = DataHandler<UnlockSystemDataHandler>.Instance;
            vipGroup.visible = unlockData.isSystemUnlocked("vip");
            freeAdRewardBtn.visible = unlockData.isSystemUnlocked("adFreeRewards");
            dailyRewardBtn.visible = unlockData.isSystemUnlocked("dailyReward");
            inviteRewardBtn.visible = unlockData.isSystemUnlocked("inviteEntry");
            fbShareBtn.visible = unlockData.isSystemUnlocked("shareCriminal");
            faqBtn.visible = unlockData.isSystemUnlocked("faqEntry");
            chatBtn.visible = unlockData.isSystemUnlocked("chat");
            if (systemKey == "boost")
            {
                // One-shot 2 s timers delay the boost and event pack entries after their unlock.
                Timers.inst.Add(2f, 1, ShowBoostBtn);
            }
            if (systemKey == "eventPackEntry")
            {
                Timers.inst.Add(2f, 1, ShowEventPackBtn);
            }
            if (systemKey == "decorationGoods")
            {
                Common.SetBoolToUserDefaults(true, "isNewUnlockDecoration");
                RefreshShopAlertNode();
            }
            // Keys that are not tabs stop here. For a tab key, unlockTabType is recorded for the
            // unlock animation, which reads it through _obj; trade only refreshes its dot, while
            // mates and weapon queue the UnlockTab animation.
            if (!unlockData.unlockTabSystem.Contains(systemKey))
            {
                return;
            }
            unlockTabType = systemKey;
            if (unlockTabType == "tradeTab")
            {
                RefreshTradeAlertNode();
            }
            else if (unlockTabType == "matesTab" || unlockTabType == "weaponTab")
            {
                SingletonData<PopupManager>.Instance.AddAnimation(AnimationOption.UnlockTab);
            }
        });
        NotificationCenter.Default.Register("ResourceDataReload", this, msg =>
        {
            // Only ResourceData payloads are handled. The upgrade-foreman reminder is started only
            // when none is counting, so frequent reloads do not keep pushing its 5 s timer back.
            ResourceData resourceData = msg.UserInfo as ResourceData;
            if (resourceData == null)
            {
                return;
            }
            RefreshShopAlertNode();
            ReloadDepotProgressBar();
            RefreshMantoAlertNode();
            if (!isRemainUpgradeForemanTimersCounting)
            {
                CheckHasToRemainUpgradeForeman();
            }
        });
        NotificationCenter.Default.Register("StorageDataReload", this, msg => ReloadDepotProgressBar());
        NotificationCenter.Default.Register("OreDataReload", this, msg => ReloadDepotProgressBar());
        NotificationCenter.Default.Register("ComplexDataReload", this, msg => ReloadDepotProgressBar());
        NotificationCenter.Default.Register("MaterialDataReload", this, msg => ReloadDepotProgressBar());
        NotificationCenter.Default.Register("AddFriendByShareLink", this, msg =>
        {
            if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("matesTab"))
            {
                GotoMatesEvent();
                ListBtnEvent();
                PlayConfirmAni(Common.LocalizedStringForKey("You are friends now.", true), Screen.height / 2f);
            }
            else
            {
                AlertSurePopupWindow window = new AlertSurePopupWindow(Common.LocalizedStringForKey("Failed", true), Common.LocalizedStringForKey("Friends didn't unlock", true), "sure", true, null);
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
        });
        NotificationCenter.Default.Register("joinByShareLinkNotification", this, msg =>
        {
            if (msg.UserInfo == null)
            {
                return;
            }
            if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("alliance"))
            {
                // The alliance icon file name is built from UserInfo as an int; the page then
                // switches to the alliance view and plays allianceTra.
                allianceTopNode.allianceIcon.icon = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", ObjectConvert.toInt(msg.UserInfo, 0)));
                GotoMatesEvent();
                AllianceButtonEvent();
                allianceTra.Play();
            }
            else
            {
                AlertSurePopupWindow window = new AlertSurePopupWindow(Common.LocalizedStringForKey("Failed", true), Common.LocalizedStringForKey("Can't join because U didn't unlock clan", true), "sure", true, null);
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
        });
        NotificationCenter.Default.Register("VipDataReload", this, msg =>
        {
            vipNodeReload();
            if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
            {
                return;
            }
            VipScoreData scoreData = DataHandler<VipDataHandler>.Instance.GetVipScoreData();
            if (scoreData == null)
            {
                return;
            }
            // The saved score and the reward flag are written only when the score changed, or the
            // saved value is 0, and a new email with a reward exists; a saved 120 with a current
            // 120 returns early.
            int savedScore = Common.IntegerFromUserDefaults("CurrentScore");
            if (savedScore == scoreData.CurrentScore && savedScore != 0)
            {
                return;
            }
            List<EmailData> emails = DataHandler<EmailDataHandler>.Instance.getShowEmailList();
            EmailData rewardEmail = emails.Find(x => x.rewardStatus && x.isNew);
            if (rewardEmail == null)
            {
                return;
            }
            Common.SetIntegerToUserDefaults(scoreData.CurrentScore, "CurrentScore");
            Common.SetBoolToUserDefaults(true, "MoonCarReward");
        });
        NotificationCenter.Default.Register("ShareSuccessNotification", this, msg => PlayConfirmAni(Common.LocalizedStringForKey("successfully", true), Screen.height / 2f));
        NotificationCenter.Default.Register("UnlockSystemReloadList", this, msg =>
        {
            // Empty or unconvertible payloads are ignored; otherwise the entry list unlocks those
            // systems, reloads, and rechecks whether its button can show.
            Dictionary<string, object> systems = ObjectConvert.toDictionary(msg.UserInfo, null);
            if (DictionaryConvert.isEmpty(systems))
            {
                return;
            }
            entryComboxBox.unlockSystem(systems);
            entryComboxBox.reload();
            checkShowEntryComboxBoxBtn();
        });
        NotificationCenter.Default.Register("PassZeroTimeNotification", this, msg =>
        {
            DataHandler<ShareDataHandler>.Instance.shareRewardCount = 0;
            zeroRefreshDailyReward();
        });
        NotificationCenter.Default.Register("AssignForemanResult", this, msg => CheckHasToRemainAddForeman());
        NotificationCenter.Default.Register("UpgradeForemanNotification", this, msg => CheckHasToRemainUpgradeForeman());
        NotificationCenter.Default.Register("BatchUpgradeForemanResultsNotification", this, msg => CheckHasToRemainUpgradeForeman());
        NotificationCenter.Default.Register("BackHomeGuideCheckNotification", this, msg =>
        {
            CheckHasToRemainUpgradeForeman();
            CheckHasToRemainAddForeman();
        });
        NotificationCenter.Default.Register("BuyProductResult", this, msg => ReloadEventPackBtn());
        NotificationCenter.Default.Register("PopupWindowOnHideNotification", this, msg =>
        {
            // Foreman reminders are rechecked only when the closed window is
            // "DailyRewardsMainNode".
            string windowName = ObjectConvert.toString(msg.UserInfo, null);
            if (windowName == "DailyRewardsMainNode")
            {
                CheckHasToRemainAddForeman();
                CheckHasToRemainUpgradeForeman();
            }
        });
        NotificationCenter.Default.Register("TimeRewardHiddenNotification", this, msg => TimeRewardResultsEnd());
    }

    private void OnDestroyNotification()
    {
        foreach (string name in notificationNames)
        {
            NotificationCenter.Default.RemoveRegister(name, this, null);
        }
    }

    /// <summary>
    /// Pooled objects come back visible; a null from the pool is passed through as is.
    /// </summary>
    public GObject GetFromPool(string url)
    {
        GObject obj = _pool.GetObject(url);
        if (obj != null)
        {
            obj.visible = true;
        }
        return obj;
    }

    public void ReturnToPool(GObject obj)
    {
        _pool.ReturnObject(obj);
    }

    public bool isMantoTab()
    {
        return page.selectedPage == "manto";
    }

    /// <summary>
    /// The team animation plays only when the tab changes; the guide step is posted on every tap.
    /// </summary>
    private void HeroTapEvent()
    {
        if (battlePrepareNode.Tab != BattlePrepareNodeTab.Hero)
        {
            groundNode.battePrepareGroundNode.playTeamAnimation();
        }
        battlePrepareNode.Tab = BattlePrepareNodeTab.Hero;
        NotificationCenter.Default.Post("GuideClickTeamNodeNotification");
        OnListMove();
    }

    public void BattlePrepareSwitch()
    {
        battlePrepareNode.ReloadList();
        OnListMove();
    }

    public void BarEvent()
    {
        if (battlePrepareNode.Tab != BattlePrepareNodeTab.BattleEntrance)
        {
            groundNode.battePrepareGroundNode.playBarAnimation();
        }
        battlePrepareNode.Tab = BattlePrepareNodeTab.BattleEntrance;
        NotificationCenter.Default.Post("GuideStepInBattleBarButtonNotification");
        NotificationCenter.Default.Post("GuideInHideGesturesNotification");
        OnListMove();
    }

    public void AllianceButtonEvent()
    {
        // Does nothing when the alliance page already shows. Otherwise it selects the alliance
        // button, clears the inn, and switches the top bar, ground animation and mates tab.
        if (subTopBar.matesBar.status.selectedPage == "alliance")
        {
            return;
        }
        groundNode.matesGroundNode.allianceBtn.selected = true;
        AllianceSelectedEvent();
        subTopBar.matesBar.status.selectedPage = "alliance";
        groundNode.matesGroundNode.playAllianceAnimation();
        matesNode.Tab = MatesNodeTab.AllianceActivity;
    }

    /// <summary>
    /// After switching to friends, later calls override earlier ones: pending requests win, then
    /// friendship points, then the friend count. For example, no friends and two requests run
    /// AddBtnEvent and then RequestBtnEvent, ending on "request".
    /// </summary>
    public void HolidayButtonEvent()
    {
        if (subTopBar.matesBar.status.selectedPage == "friends")
        {
            return;
        }
        groundNode.matesGroundNode.inn.selected = true;
        HolidaySelectedEvent();
        subTopBar.matesBar.status.selectedPage = "friends";
        groundNode.matesGroundNode.playHolidayAnimation();
        matesNode.Tab = MatesNodeTab.Friends;
        if (DataHandler<FriendDataHandler>.Instance.FriendDatas.Count != 0)
        {
            ListBtnEvent();
        }
        else
        {
            AddBtnEvent();
        }
        if (DataHandler<FriendDataHandler>.Instance.haveFriendShipPoint())
        {
            ListBtnEvent();
        }
        if (DataHandler<FriendDataHandler>.Instance.RequestDatas.Count != 0)
        {
            RequestBtnEvent();
        }
    }

    public void GotoAllianceEvent()
    {
        page.selectedPage = "mates";
        AllianceButtonEvent();
    }

    /// <summary>
    /// Jumps to the battle page hero view, syncs the team button selection and top bar, and reloads
    /// the list.
    /// </summary>
    public void GotoBattlePrepareHeroEvent()
    {
        page.selectedPage = "battle";
        battlePrepareNode.Tab = BattlePrepareNodeTab.Hero;
        groundNode.battePrepareGroundNode.playTeamAnimation();
        TeamSelectedEvent();
        BattlePrepareSwitch();
    }

    public void GotoMantoEvent()
    {
        page.selectedPage = "manto";
    }

    public void GotoBattleRankEvent()
    {
        page.selectedPage = "battle";
        battlePrepareNode.Tab = BattlePrepareNodeTab.BattleEntrance;
        groundNode.battePrepareGroundNode.playBarAnimation();
        BattleSelectedEvent();
        BattlePrepareSwitch();
    }

    public void GotoTradeOrderEvent()
    {
        // Forces the trade order view: the trade type is set before SetType, the top-bar trade tab
        // is selected, the order button selected, both fuse buttons cleared, and the lock group
        // hidden.
        page.selectedPage = "trade";
        tradeNode.tradeType = "trade";
        tradeNode.SetType("order", true);
        tradeNode.tradeTopBar.tradeTab.selected = true;
        groundNode.tradeGroundNode.playOrderAnimation();
        groundNode.tradeGroundNode.fuseNode.fuseButton.selected = false;
        groundNode.tradeGroundNode.tradeFuseLockNode.fuseLockBtn.selected = false;
        groundNode.tradeGroundNode.tradeOrderNode.order.selected = true;
        tradeNode.tradeTopBar.tradeLockGroup.visible = false;
    }

    public void GotoTradeSeniorEvent()
    {
        page.selectedPage = "trade";
        // Same as the order jump, but the trade type is "exchange" and the exchange tab is
        // selected; the fuse lock button is left as it is.
        tradeNode.tradeType = "exchange";
        tradeNode.tradeTopBar.exchangeTab.selected = true;
        tradeNode.SetType("order", true);
        groundNode.tradeGroundNode.playOrderAnimation();
        groundNode.tradeGroundNode.fuseNode.fuseButton.selected = false;
        groundNode.tradeGroundNode.tradeOrderNode.order.selected = true;
    }

    /// <summary>
    /// Opens the fuse view with both fuse buttons selected and the order button cleared; the trade
    /// type is not changed.
    /// </summary>
    public void GotoTradeFuseEvent()
    {
        page.selectedPage = "trade";
        tradeNode.SetType("complex", true);
        groundNode.tradeGroundNode.playFuseAniamtion();
        groundNode.tradeGroundNode.tradeFuseLockNode.fuseLockBtn.selected = true;
        groundNode.tradeGroundNode.fuseNode.fuseButton.selected = true;
        groundNode.tradeGroundNode.tradeOrderNode.order.selected = false;
    }

    public void GoToWesterShopEvent()
    {
        page.selectedPage = "weapon";
        weaponNode.Tab = WeaponNodeTab.WesternShop;
        groundNode.weaponGroundNode.playWestShopAnimation();
        groundNode.weaponGroundNode.westShopBtn.selected = true;
        groundNode.weaponGroundNode.westShopLockBtn.fuseLockBtn.selected = true;
        groundNode.weaponGroundNode.decorationShopBtn.selected = false;
        groundNode.weaponGroundNode.decorationShopLockBtn.fuseLockBtn.selected = false;
    }

    public void GoToDecorationShopEvent()
    {
        page.selectedPage = "weapon";
        weaponNode.Tab = WeaponNodeTab.Decoration;
        groundNode.weaponGroundNode.playDecorationAnimation();
        groundNode.weaponGroundNode.westShopBtn.selected = false;
        groundNode.weaponGroundNode.westShopLockBtn.fuseLockBtn.selected = false;
        groundNode.weaponGroundNode.decorationShopBtn.selected = true;
        groundNode.weaponGroundNode.decorationShopLockBtn.fuseLockBtn.selected = true;
    }

    public void GotoFriendShipEvent()
    {
        page.selectedPage = "mates";
        ListBtnEvent();
    }

    public void GotoShopEvent()
    {
        page.selectedPage = "weapon";
    }

    public void GotoMatesEvent()
    {
        page.selectedPage = "mates";
    }

    public void GotoMatesRequestEvent()
    {
        page.selectedPage = "mates";
        RequestBtnEvent();
    }

    /// <summary>
    /// Runs only on the trade page with the top bar on "trade" and the trade type "trade"; its twin
    /// below requires "exchange", so at most one of them runs per call.
    /// </summary>
    public void CheckPlaySuperOrderBreakAni()
    {
        if (page.selectedPage != "trade" || subTopBar.status.selectedPage != "trade" || subTopBar.tradeBar.tradeType.selectedPage != "trade")
        {
            return;
        }
        foreach (TradeCellNode cell in tradeNode.getAllTradeCellNode())
        {
            cell.CheckPlayBreakAni();
        }
    }

    public void CheckPlaySuperExchangeBreakAni()
    {
        if (page.selectedPage != "trade" || subTopBar.status.selectedPage != "trade" || subTopBar.tradeBar.tradeType.selectedPage != "exchange")
        {
            return;
        }
        foreach (TradeCellNode cell in tradeNode.getAllTradeCellNode())
        {
            cell.CheckPlayBreakAni();
        }
    }
}
}

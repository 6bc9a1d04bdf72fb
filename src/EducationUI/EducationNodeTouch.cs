/*
 * Links each tab's list scrolling to the ground and top bar, and counts requests to block touch. A
 * counter sets touchable so nested callers can block and unblock input. currentList follows the
 * selected page, and each scroll feeds groundYOffset and subBarYOffset, whose setters move
 * groundNode and subTopBar up with the scroll, clamped on every tab except manto. A tab change
 * restores the saved manto or trade scroll position and restarts the guide reminder timers that
 * belong to the manto page.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;
using DG.Tweening;
using GuideUI;
using CommonUI;
using ButtonUI;
using Spine;

namespace EducationUI
{
public partial class EducationNode 
{
    private int _disableTouchCount;
    private GComponent[] tabContentNodes;

    /// <summary>
    /// Touch is enabled only while the count is 0 or below. Two increases and one decrease leave 1,
    /// so touch stays blocked; an unbalanced decrease can drive it negative, and touch stays on.
    /// </summary>
    public int disableTouchCount
    {
        get{
            return _disableTouchCount;
        }
        set{
            if (_disableTouchCount == value)
            {
                return;
            }
            _disableTouchCount = value;
            touchable = _disableTouchCount <= 0;
        }
    }

    public void increaseDisableTouch()
    {
        disableTouchCount++;
    }

    public void decreaseDisableTouch()
    {
        disableTouchCount--;
    }

    /// <summary>
    /// Sets the count to 0 at once, however many blocks are outstanding.
    /// </summary>
    public void resetTouchable()
    {
        disableTouchCount = 0;
    }

    public GList currentList {private set;get;}
    /// <summary>
    /// Margin used by the clamps in both offset setters below.
    /// </summary>
    private float _offset = 198f;
    private float _groundInitYOffset;
    private float _subBarInitYOffset;

    private float _groundYOffset;
    /// <summary>
    /// On the manto tab the ground moves freely. On other tabs it stops at initY - sourceHeight +
    /// _offset; with initY 500 and sourceHeight 800 that floor is -102, so a scroll of 1000 leaves
    /// it at -102 instead of -500.
    /// </summary>
    public float groundYOffset
    {
        set
        {
            _groundYOffset = value;

            if (currentList == mantoNode.list)
            {
                groundNode.y = _groundInitYOffset - _groundYOffset;
            }
            else
            {
                groundNode.y = Mathf.Max(_groundInitYOffset - _groundYOffset,
                                              _groundInitYOffset - groundNode.sourceHeight + _offset);
            }
        }
        get
        {
            return _groundYOffset;
        }
    }

    private float _subBarYOffset;
    /// <summary>
    /// The floor on non-manto tabs is the ground's initial y plus _offset, not the bar's own. With
    /// a ground initY of 500, the floor is 698; a bar initY of 900 scrolled by 300 would be 600 and
    /// is held at 698.
    /// </summary>
    public float subBarYOffset
    {
        set
        {
            _subBarYOffset = value;

            if (currentList == mantoNode.list)
            {
                subTopBar.y = _subBarInitYOffset - _subBarYOffset;
            }
            else
            {
                subTopBar.y = Mathf.Max(_subBarInitYOffset - _subBarYOffset,
                                             _groundInitYOffset + _offset);
            }
        }
        get
        {
            return _subBarYOffset;
        }
    }

    public float mantoListPosY;
    public float tradeListPosY;

    public bool isPlayUnlockMantoAni;

    private void AwakeForTouch()
    {
        // Order must match the page controller's pages, because OnTabChangeAction indexes this
        // array by selectedIndex.
        tabContentNodes = new GComponent[]{mantoNode, tradeNode, battlePrepareNode, weaponNode, matesNode};

        // Initial positions are captured before any scroll; both offset setters measure from them.
        _groundInitYOffset = groundNode.y;
        _subBarInitYOffset = subTopBar.y;

        mantoListPosY = 0;
        tradeListPosY = 0;

        page.onChanged.Add(OnTabChange);
        mantoNode.list.scrollPane.onScroll.Add(OnMantoListMove);
        battlePrepareNode.list.scrollPane.onScroll.Add(OnListMove);
        tradeNode.list.scrollPane.onScroll.Add(OnTradeListMove);
        weaponNode.list.scrollPane.onScroll.Add(OnListMove);
        matesNode.list.scrollPane.onScroll.Add(OnListMove);

        AwakeOnTabChange();
    }

    /// <summary>
    /// Saves the manto scroll position for the next return to that tab; it reads currentList, which
    /// is the manto list while that tab is showing.
    /// </summary>
    private void OnMantoListMove()
    {
        mantoListPosY = currentList.scrollPane.posY;
        OnListMove();
    }

    private void OnTradeListMove()
    {
        tradeListPosY = currentList.scrollPane.posY;
        OnListMove();
    }

    private void OnListMove()
    {
        float posY = currentList.scrollPane.posY;
        groundYOffset = posY;
        subBarYOffset = posY;
    }

    private void AwakeOnTabChange()
    {
        OnTabChangeAction();
    }

    private void OnTabChangeAction()
    {
        GlobalController.Instance.RemoveGetItemAni();
        // Each content node must have a child named "list". Manto and trade get back their saved
        // scroll position, and other tabs start at the top.
        currentList = tabContentNodes[page.selectedIndex].GetChild("list").asList;
        if (page.selectedPage == "manto")
        {
            currentList.scrollPane.SetPosY(mantoListPosY, false);
        }
        else if (page.selectedPage == "trade")
        {
            currentList.scrollPane.SetPosY(tradeListPosY, false);
        }
        else
        {
            currentList.scrollPane.SetPosY(0, false);
        }

        subTopBar.status.selectedPage = page.selectedPage;
        groundNode.status.selectedPage = page.selectedPage;
        OnListMove();
    }

    private const float touchMantoOreTriggerTimerValue = 2f;
    private float _dealyTouchOre;
    private bool isRemainUpgradeForemanTimersCounting;

    /// <summary>
    /// Besides the layout sync, a tab change posts the new page name, reruns the trade break and
    /// exchange checks, and restarts the manto-page reminders; each of those checks ignores other
    /// pages.
    /// </summary>
    private void OnTabChange()
    {
        OnTabChangeAction();
        NotificationCenter.Default.Post("EducationTabChangeNotification", null, page.selectedPage);
        CheckHasChangeToShopTab();
        CheckPlaySuperExchangeBreakAni();
        CheckPlaySuperOrderBreakAni();
        CheckExchangeUnlockAni();

        CheckHasToRemainAddForeman();

        CheckTouchMantoOre();
        subTopBarSetEvent();
	}

    /// <summary>
    /// Only the manto page shows extra top-bar buttons: both when speed-up and batch upgrade are
    /// unlocked, one when only one of them is, and "none" otherwise and on every other page.
    /// </summary>
    private void subTopBarSetEvent()
    {
        bool isSpeedUpPropsUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("speedUpProps");
        bool isBatchUpgradeCowboyUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("batchUpgradeCowboy");
        string selectedPage = "none";
        if (page.selectedPage == "manto")
        {
            if (isSpeedUpPropsUnlock && isBatchUpgradeCowboyUnlock)
            {
                selectedPage = "upgradeAllAndSpeedUp";
            }
            else if (isSpeedUpPropsUnlock)
            {
                selectedPage = "speedUp";
            }
            else if (isBatchUpgradeCowboyUnlock)
            {
                selectedPage = "upgradeAll";
            }
        }
        subTopBar.btnStatus.selectedPage = selectedPage;
    }

    /// <summary>
    /// Off the manto page nothing changes, so a running reminder keeps running. On it, the
    /// per-frame reminder starts until guide 50 is complete and is removed after.
    /// </summary>
    public void CheckTouchMantoOre()
    { 
        if (page.selectedPage != "manto") return;
        bool isCheckTouchMantoOreGuide = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(50);
        if (isCheckTouchMantoOreGuide)
        {
            Timers.inst.Remove(RemindToTouchMantoOreTriggerTimers);
        }
        else
        {
            Timers.inst.AddUpdate(RemindToTouchMantoOreTriggerTimers);
        }
    }

    /// <summary>
    /// Queues and triggers the exchange unlock animation only on the trade page in order view, once
    /// exchange is unlocked.
    /// </summary>
    private void  CheckExchangeUnlockAni()
    {
        if (page.selectedPage != "trade") return;
        if (tradeNode.type != "order") return;

        var isUnlock = DataHandler<TradeDataHandler>.Instance.isExchangeUnlocked();
        if(isUnlock)
        {
            SingletonData<PopupManager>.Instance.AddAnimation(AnimationOption.UnlockExchange);
            SingletonData<PopupManager>.Instance.TriggerAniOption();
        }
    }

    private void CheckHasChangeToShopTab()
    {
        if (page.selectedPage != "weapon") return;
    }

    /// <summary>
    /// For guide 11 on the manto page: the first activated manto with an id up to the target that
    /// has no foreman schedules a one-shot 1 s reminder. If every such manto has one, guide 11 is
    /// checked once the target manto's status is Activate.
    /// </summary>
    public void CheckHasToRemainAddForeman()
    {
        if (page.selectedPage == "manto")
        {
            bool isFinishGuideAddForeman = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(11);
            if (!isFinishGuideAddForeman)
            {
                Timers.inst.Remove(RemainAddForemanTimers);
                GuideConfig config = DataHandler<GuideDataHandler>.Instance.GetGuideConfig(11);
                int targetMantoID = config.Trigger.MantoId;
                List<MantoData> datas = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas;
                foreach (var mantoData in datas)
                {
                    ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(mantoData.id);
                    if (mantoData.id <= targetMantoID && ObjectConvert.isNull(foremanData))
                    {
                        Timers.inst.Add(1f, 1, RemainAddForemanTimers);
                        return;
                    }
                }

                MantoData targetMantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(targetMantoID);
                if(targetMantoData.Status == MantoStatus.Activate)
                {
                    DataHandler<GuideDataHandler>.Instance.CheckNotSaveCanSave(config);
                }
            }
        }
    }

    private void RemainAddForemanTimers(System.Object param=null)
    {
        // While the unlock-manto animation plays, the reminder is skipped and not rescheduled.
        if(isPlayUnlockMantoAni)
        {
            return;
        }
        NotificationCenter.Default.Post("GuideStepInRemindToSetForemanNotification");
        // Outside guides, the check runs again, which schedules another 1 s reminder while a manto
        // still lacks a foreman.
        if (!DataHandler<GuideDataHandler>.Instance.IsGuiding) 
        {
            CheckHasToRemainAddForeman();   
        }
    }

    private void RemindToTouchMantoOreTriggerTimers(System.Object param=null)
    {
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            return;
        }
        // Only non-guide frame time adds up; the notification is posted each time the total
        // reaches 2 s, and the total then restarts.
        _dealyTouchOre += Time.deltaTime;
        if (_dealyTouchOre >= touchMantoOreTriggerTimerValue)
        {
            _dealyTouchOre = 0;
            NotificationCenter.Default.Post("RemindToSetForemanTriggerNotification");
        }
    }

    public void CheckHasToRemainUpgradeForeman()
    {
        if (page.selectedPage == "manto")
        {
            bool isFinishGuideAddForeman = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(47);
            if (!isFinishGuideAddForeman)
            {
                // Removing first restarts the 5 s countdown on every call; the flag stays true
                // until the one-shot fires.
                Timers.inst.Remove(RemainUpgradeForemanTimers);
                Timers.inst.Add(5f, 1, RemainUpgradeForemanTimers);
                isRemainUpgradeForemanTimersCounting = true;
            }
        }
    }

    private void RemainUpgradeForemanTimers(System.Object param=null)
    {
        NotificationCenter.Default.Post("GuideStepInRemindToUpgradeForemanNotification");
        isRemainUpgradeForemanTimersCounting = false;
    }
}
}

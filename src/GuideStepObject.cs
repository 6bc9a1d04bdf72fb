/*
 * Guide steps for the tutorial flow. Each class derives from NPCGuideStep or NPCDialogueStep and
 * overrides the lifecycle hooks StepPrepare, StepProcess, StepComplete, StepEnd or
 * ShowTextPrepareEvent. A typical step finds one control in the current top window or in
 * EducationNode.educationNode and passes it to SetGestures. A step calls StepComplete at once when
 * the state it wants already holds, and StepEnd when its target cannot be found. Several steps
 * share base state: _mainList is handed to ForbiddenTouchEffect, _isDestroyed guards late
 * callbacks, and GuideConfig.ExtraData carries per-step parameters. Some steps register
 * NotificationCenter handlers in their constructors that end the step or run StepProcess again.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using FairyGUI;
using GuideUI;
using More.Json;
using EducationUI;
using GameLib.NotificationCenter;
using HeroUI;
using CowboyPackUI;
using EquipmentSystem;

public class TouchDailyQuestsButtonStep : NPCGuideStep
{
    public TouchDailyQuestsButtonStep()
    {

    }

    /// <summary>
    /// Opens the entry drop list and waits for its callback before touching the quests button,
    /// because the button is looked up from entryListNode only after the drop runs.
    /// </summary>
    public override void StepPrepare()
    {
        base.StepPrepare();
        // The guide background is turned on here and turned off in both StepEnd and StepComplete,
        // so each way out of the step undoes it.
        GlobalController.Instance.GuideLayer.background.visible = true;
        EducationNode.educationNode.entryComboxBox.dropEntryList(delegate ()
        {
            // The drop callback can arrive after the step has been torn down, and this return
            // keeps it from setting gestures or layers on a dead step.
            if (_isDestroyed)
            {
                return;
            }

            QuestsBtn tabBtn = EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("dailyQuestsEntry") as QuestsBtn;
            // A null here covers both a missing "dailyQuestsEntry" entry and an entry that is not
            // a QuestsBtn; either way the step ends instead of pointing at nothing.
            if (tabBtn == null)
            {
                StepEnd();

                return;
            }

            SetGestures(tabBtn.guideTouch, tabBtn.guideTouch);
            // Moves the button to graphics layer "21". StepEnd and StepComplete move it back to
            // NGraphics.sortingLayer.
            Common.ChangeGraphicsLayer(tabBtn.displayObject, "21");
        });

    }

    /// <summary>
    /// Looks the button up again instead of caching it, and restores its layer only if it still
    /// exists before base.StepEnd runs.
    /// </summary>
    public override void StepEnd()
    {
        QuestsBtn tabBtn = EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("dailyQuestsEntry") as QuestsBtn;
        if (tabBtn != null)
        {
            Common.ChangeGraphicsLayer(tabBtn.displayObject, NGraphics.sortingLayer);
        }

        GlobalController.Instance.GuideLayer.background.visible = false;

        base.StepEnd();
    }

    /// <summary>
    /// Does the same cleanup as StepEnd before base.StepComplete, so the layer and background are
    /// reset whichever hook finishes the step.
    /// </summary>
    public override void StepComplete()
    {
        QuestsBtn tabBtn = EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("dailyQuestsEntry") as QuestsBtn;
        if (tabBtn != null)
        {
            Common.ChangeGraphicsLayer(tabBtn.displayObject, NGraphics.sortingLayer);
        }
        GlobalController.Instance.GuideLayer.background.visible = false;

        base.StepComplete();
    }
}

/// <summary>
/// Change TabButton Step
/// </summary>
public class ChangeTabStep : NPCGuideStep
{
    public ChangeTabStep()
    {

    }

    /// <summary>
    /// Reads the wanted page from Config.TabNodeName and completes at once if that page is already
    /// selected. Otherwise it builds the button key by appending "Tab", so "manto" becomes
    /// "mantoTab".
    /// </summary>
    public override void StepPrepare()
    {
        base.StepPrepare();
        string tabPage = Config.TabNodeName;
        if (EducationNode.educationNode.page.selectedPage == tabPage)
        {
            StepComplete();
            return;
        }

        EduTabButton tabBtn = EducationNode.educationNode.getTabBtn(string.Format("{0}Tab", tabPage));
        SetGestures(tabBtn, tabBtn);
    }
}

/// <summary>
/// 显示解锁系统
/// </summary>
public class TradeUnlockSystemStep : NPCGuideStep
{
    public TradeUnlockSystemStep()
    {

    }

    /// <summary>
    /// Assigns unlockTabType before calling startUnlockTab and getUnlockTab. BattleUnlockSystemStep
    /// runs the same sequence with "battleTab".
    /// </summary>
    public override void StepPrepare()
    {
        base.StepPrepare();
        EducationNode educationNode = EducationNode.educationNode;
        educationNode.unlockTabType = "tradeTab";
        educationNode.startUnlockTab();

        GObject tab = educationNode.getUnlockTab();
        SetGestures(tab, tab);
    }
}

public class UnlockSystemEndStep : NPCGuideStep
{
    public UnlockSystemEndStep()
    {
    }

    /// <summary>
    /// Adds nothing beyond base.StepPrepare, so all of this step's behaviour comes from the base
    /// class and its configuration.
    /// </summary>
    public override void StepPrepare()
    {
        base.StepPrepare();
    }


}

public class BattleUnlockSystemStep : NPCGuideStep
{
    public BattleUnlockSystemStep()
    {

    }

    public override void StepPrepare()
    {
        base.StepPrepare();
        EducationNode educationNode = EducationNode.educationNode;
        educationNode.unlockTabType = "battleTab";
        educationNode.startUnlockTab();

        GObject tab = educationNode.getUnlockTab();
        SetGestures(tab, tab);
    }
}

public class TouchMantoTabStep : NPCGuideStep
{
    public TouchMantoTabStep()
    {
    }

    public override void StepPrepare()
    {
        base.StepPrepare();
        EduTabButton tabBtn = EducationNode.educationNode.mantoTabBtn;
        SetGestures(tabBtn, tabBtn);
    }
}
/// <summary>
/// 等待用户关闭弹出窗口
/// </summary>
public class WaitWindowCloseButtonStep: NPCGuideStep
{
    public WaitWindowCloseButtonStep()
    {

    }
    /// <summary>
    /// Targets the child named "closeButton" on the MainNode of the top popup window.
    /// </summary>
    public override void StepProcess()
    {
        base.StepProcess();
        IPopupWindow window = GetTopWindow();
        GObject closeBtn = window.MainNode.GetChild("closeButton");
        SetGestures(closeBtn, closeBtn);
    }
}

/// <summary>
/// 等待用户打开入口弹出菜单
/// </summary>
public class ForceEntryComboxBoxStep : NPCDialogueStep
{
    public ForceEntryComboxBoxStep()
    {
    }

    /// <summary>
    /// Ends the step if there is no education node. It completes when the entry box is already
    /// shown and calls controlBtnEvent when the box is hidden; any other state is left alone in
    /// this pass.
    /// </summary>
    public override void StepProcess()
    {
        base.StepProcess();

        if(EducationNode.educationNode == null)
        {
            StepEnd();
            return;
        }

        EntryComboBox entryComboBox = EducationNode.educationNode.entryComboxBox;
        if(entryComboBox.state == BoxState.show)
        {
            StepComplete();
        }
        else if(entryComboBox.state == BoxState.hidden)
        {
            entryComboBox.controlBtnEvent();
        }

    }

}

public class TouchCardPackCellButtonStep : NPCGuideStep
{
    public TouchCardPackCellButtonStep()
    {

    }

    /// <summary>
    /// Stores the package list in _mainList before passing it to ForbiddenTouchEffect, so the base
    /// class keeps a reference to the list it restricted.
    /// </summary>
    public override void StepProcess()
    {
        base.StepProcess();
        CowboyWindow cowboyWindow = GetTopWindow() as CowboyWindow;
        GObject containerBtn = cowboyWindow.mainNode.getJuniorPackageBtn();
        SetGestures(containerBtn, containerBtn);

        _mainList = cowboyWindow.mainNode.cowboyPackageList;
        ForbiddenTouchEffect(_mainList);
    }
}

public class WaitUserOpenChestStep : NPCGuideStep
{
    public WaitUserOpenChestStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        // If the top window is not an OpenPackageWindow, the as-cast yields null and the step
        // ends. Otherwise the gesture goes to openPackageBtn.
        OpenPackageWindow packageWindow = GetTopWindow() as OpenPackageWindow;

        if (packageWindow == null)
        {
            StepEnd();
            return;
        }
        GObject closeBtn = packageWindow.mainNode.openPackageBtn;
        SetGestures(closeBtn, closeBtn);
    }
}

public class TouchCowboyPromoteButtonStep : NPCGuideStep
{
    public TouchCowboyPromoteButtonStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        CowboyWindow window = GetTopWindow() as CowboyWindow;
        // Forces the first hired cell's checkedStatus to "checked" before targeting its promote
        // button, so the button belongs to a selected cell.
        HiredCellNode checkedNode = window.mainNode.cowboyListNode.hiredList.GetChildAt(0) as HiredCellNode;
        checkedNode.checkedStatus.selectedPage = "checked";
        GObject promoteBtn = checkedNode.promoteBtn;
        SetGestures(promoteBtn, promoteBtn);
    }
}

public class TouchConsumptionFoodAddStep : NPCGuideStep
{
    public TouchConsumptionFoodAddStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        CowboyPromoteWindow window = GetTopWindow() as CowboyPromoteWindow;
        // Sets the food count to Config.ConsumeFoodCount and sets no gesture.
        window.mainNode.upgradeLevelNode.useEggNode.setCount(Config.ConsumeFoodCount);
       
    }
}

public class TouchConsumptionCowboyTabStep : NPCGuideStep
{
    public TouchConsumptionCowboyTabStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        CowboyPromoteWindow window = GetTopWindow() as CowboyPromoteWindow;
        GObject cowboyTab = window.mainNode.titleNode.cowboyTab;
        SetGestures(cowboyTab, cowboyTab);
    }
}

public class TouchMantoUpgradeCowboyStep : NPCDialogueStep
{
    public TouchMantoUpgradeCowboyStep()
    {
    }
    public override void StepProcess()
    {
        base.StepProcess();
        // Picks the first foreman, in the order returned by getInMantoForemansSort, whose upgrade
        // dictionary is non-null. For example, with A (null) and B (non-null) it picks B; if every
        // dictionary is null it falls back to the first foreman, A.
        List<ForemanData> foremanes = DataHandler<ForemanDataHandler>.Instance.getInMantoForemansSort();
        ForemanData targetForeman = null;
        foreach (var foreman in foremanes)
        {
            var dic = DataHandler<ForemanDataHandler>.Instance.getCanUpgradeLevelEatFoodDict(foreman.Id);
            if (dic != null)
            {
                targetForeman = foreman;
                break;
            }
        }

        if (targetForeman == null)
        {
            targetForeman = foremanes[0];
        }
        int m = targetForeman.MantoId;

        var child = EducationNode.educationNode.GetChildByTabPage("manto");
        MantoNode node = child as MantoNode;
        if (node != null)
        {
            // A returned position of 0 is taken as "no scroll". Any other value is saved in
            // mantoListPosY and applied to the scroll pane without animation.
            var pos = node.ScrollToCentre(m);
            if (pos != 0)
            {
                EducationNode.educationNode.mantoListPosY = pos;

                node.list.scrollPane.SetPosY(pos, false);
            }
        }
        
        // When the manto page is already showing, the step completes after the scroll. Otherwise
        // the gesture goes to the "mantoTab" button so the user switches pages.
        if (EducationNode.educationNode.page.selectedPage == "manto")
        {
            StepComplete();
            return;
        }

        EduTabButton tabBtn = EducationNode.educationNode.getTabBtn(string.Format("{0}Tab", "manto"));
        SetGestures(tabBtn, tabBtn);
    }

    /// <summary>
    /// Returns false for this step in every case, without deferring to the base class.
    /// </summary>
    public override bool CanTouchEvent()
    {
        return false;
    }
}

public class TouchConsumptionFoodButtonStep : NPCGuideStep
{
    public TouchConsumptionFoodButtonStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();

        // Turns the "isShowSlide" user default on. TouchCloseButtonStep and
        // TouchForemanImproveButtonStep later set it to false.
        Common.SetBoolToUserDefaults(true,"isShowSlide");
        CowboyPromoteWindow window = GetTopWindow() as CowboyPromoteWindow;
        GObject target = null;
        // The foreach casts each child of foodList to HiredNode. The first child whose foodNode
        // has foodData becomes the target.
        foreach (HiredNode data in window.mainNode.upgradeLevelNode.foodList.GetChildren())
        {
            if (data.foodNode.foodData != null)
            {
                target = data;
                break;
            }
        }
        SetGestures(target, target);
    }
}

public class TouchConsumptionCowboyButtonStep : NPCGuideStep
{
    public TouchConsumptionCowboyButtonStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        CowboyPromoteWindow window = GetTopWindow() as CowboyPromoteWindow;
        GObject target = null;
        // Same scan as the food step, but over hiredList, stopping at the first cell that carries
        // ForemanData.
        foreach (HiredNode data in window.mainNode.upgradeLevelNode.hiredList.GetChildren())
        {
            if (data.ForemanData != null)
            {
                target = data;
                break;
            }
        }
        SetGestures(target, target);
    }
}

public class TouchConsumptionCowboyUpdateButtonStep : NPCGuideStep
{
    public TouchConsumptionCowboyUpdateButtonStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        CowboyPromoteWindow window = GetTopWindow() as CowboyPromoteWindow;
        if (window == null)
        {
            StepEnd();
            return;
        }

        GObject guideTouch = window.mainNode.guideTouchNode;
        // Passes guideTouchNode as the first argument and promoteBtn as the second, unlike most
        // steps, which pass the same object twice.
        SetGestures(guideTouch, window.mainNode.promoteBtn);
    }
}

public class TouchBattleEndDevelopCowboyStep : NPCGuideStep
{
    public TouchBattleEndDevelopCowboyStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        BattleOverUI.BattlePVEResultWindow window = GetTopWindow() as BattleOverUI.BattlePVEResultWindow;
        GObject confirmBtn = window.mainNode.confirmButton;
        SetGestures(confirmBtn, confirmBtn);
    }
}

public class TouchCloseButtonStep : NPCGuideStep
{
    public TouchCloseButtonStep() { }
    public override void StepProcess()
    {
        base.StepProcess();
        PVEAdventureWindow window = GetTopWindow() as PVEAdventureWindow;
        GObject closeBtn = window.mainNode.closeButton;
        SetGestures(closeBtn, closeBtn);

        // Resets the "isShowSlide" flag that earlier promote steps set to true.
        Common.SetBoolToUserDefaults(false,"isShowSlide");
    }
}

public class EatCowboySkillNPCDialogueStep : NPCDialogueStep
{
    public EatCowboySkillNPCDialogueStep() { }

    public override void ShowTextPrepareEvent()
    {
        base.ShowTextPrepareEvent();

        // Sets "isShowSlide" and moves guideStatus to "maskSkills" before the text shows.
        // EatCowboySkillEndStep sets guideStatus back to "none".
        Common.SetBoolToUserDefaults(true,"isShowSlide");
        CowboyPromoteWindow window = GetTopWindow() as CowboyPromoteWindow;
        window.mainNode.guideStatus.selectedPage = "maskSkills";
    }
}

public class MoveCowboyListStep : NPCGuideStep
{
    public MoveCowboyListStep() { }

    public override void StepProcess()
    {
        base.StepProcess();
        CowboyPromoteWindow window = GetTopWindow() as CowboyPromoteWindow;
        // Starts an animated scroll to y = 400 and completes immediately, without waiting for the
        // animation to finish.
        window.mainNode.upgradeLevelNode.scrollPane.SetPosY(400f, true);

        StepComplete();
    }
}

public class EatCowboySkillEndStep : NPCGuideStep
{
    public EatCowboySkillEndStep() { }

    public override void StepProcess()
    {
        base.StepProcess();        
        CowboyPromoteWindow window = GetTopWindow() as CowboyPromoteWindow;
        window.mainNode.guideStatus.selectedPage = "none";
        // Finishes through StepEnd rather than StepComplete once the guide mask is cleared.
        StepEnd();
    }
}

/// <summary>
/// Cowboy Upgrade Star NPC Dialogue Step
/// </summary>
public class CowboyUpgradeStarNPCDialogueStep : NPCDialogueStep
{
    public CowboyUpgradeStarNPCDialogueStep() { }

    public override void ShowTextPrepareEvent()
    {
        base.ShowTextPrepareEvent();

        // The text entry at _playTextIndex supplies the page for upgradeStarGuide, so each
        // dialogue line can switch the window's guide overlay. A missing entry or a missing
        // promote window ends the step.
        GuideTextConfig textConfig = GetTextData(_playTextIndex);
        if (textConfig == null)
        {
            StepEnd();
            return;
        }

        string page = textConfig.SelectedPage;
        CowboyPromoteWindow window = GetTopWindow() as CowboyPromoteWindow;
        if (window == null)
        {
            StepEnd();
            return;
        }

        window.mainNode.upgradeStarGuide.selectedPage = page;
    }
}

public class CommonSkipStep : NPCGuideStep
{
    public CommonSkipStep() { }

    public override void StepProcess()
    {
        base.StepProcess();
        // Completes as soon as it is processed, so it passes straight through the guide sequence.
        StepComplete();
    }
}

public class CloseOpenPackWindowStep : NPCGuideStep
{
    public CloseOpenPackWindowStep() { }

    public override void StepProcess()
    {
        base.StepProcess();
        OpenPackageWindow window = GetTopWindow() as OpenPackageWindow;
        GObject closeButton = window.mainNode.closeButton;
        SetGestures(closeButton, closeButton);
    }
}

public class CloseGetForemanWindowStep : NPCGuideStep
{
    public CloseGetForemanWindowStep() { }

    public override void StepProcess()
    {
        base.StepProcess();
        GetForemanWindow window = GetTopWindow() as GetForemanWindow;
        // The okBtn of GetForemanWindow is the button this step treats as its close button.
        GObject closeButton = window.mainNode.okBtn;
        SetGestures(closeButton, closeButton);
    }
}

public class CloseCowboyWindowStep : NPCGuideStep
{
    public CloseCowboyWindowStep() { }

    public override void StepProcess()
    {
        base.StepProcess();
        CowboyWindow window = GetTopWindow() as CowboyWindow;
        GObject closeButton = window.mainNode.closeButton;
        SetGestures(closeButton, closeButton);
    }
}

public class TouchCowboyPieceButtonStep : NPCGuideStep
{
    public TouchCowboyPieceButtonStep()
    {}

    public override void StepProcess()
    {
        base.StepProcess();
        // pieceId comes from GuideConfig.ExtraData. A value of 0 ends the step before any window
        // lookup, as does a piece node that the window cannot find.
        int pieceId = DictionaryConvert.intValue( GuideConfig.ExtraData,"pieceId");
        if(pieceId == 0)
        {
            StepEnd();
            return;
        }
        CowboyWindow window = GetTopWindow() as CowboyWindow;
        GObject cowboyPieceNode = window.mainNode.getCowboyPieceNode(pieceId);
        if(cowboyPieceNode == null)
        {
            StepEnd();
            return;
        }
        SetGestures(cowboyPieceNode,cowboyPieceNode);
    }
}

public class TouchCowboyPieceWindowOKButtonStep : NPCGuideStep
{
    public TouchCowboyPieceWindowOKButtonStep()
    {}

    public override void StepProcess()
    {
        base.StepProcess();
        CowboyPieceWindow cowboyPieceWindow = GetTopWindow() as CowboyPieceWindow;
        // The hire button sits under a nested mainNode.mainNode path inside CowboyPieceWindow.
        GObject okButton = cowboyPieceWindow.mainNode.mainNode.hireBtn;
        SetGestures(okButton,okButton);
    }
}

public class TouchOrdersChestRewardOKButtonStep : NPCGuideStep
{
    public TouchOrdersChestRewardOKButtonStep()
    {}

    public override void StepProcess()
    {
        base.StepProcess();
        OrdersChestRewardWindow ordersChestRewardWindow = GetTopWindow() as OrdersChestRewardWindow;
        // The close button is reached through the reward window's contentNode.
        GObject closeButton = ordersChestRewardWindow.mainNode.contentNode.closeButton;
        SetGestures(closeButton,closeButton);
    }
}

public class TouchForemanAssignButtonStep : NPCGuideStep
{
    public TouchForemanAssignButtonStep()
    {
    }

    /// <summary>
    /// This hook is virtual so a subclass can choose a different cell. This version returns the
    /// first manto cell, or null when the top window is not a ForemanWindow.
    /// </summary>
    protected virtual ForemanUI.ForemanCellNode GetForemanCellNode()
    {
        
        ForemanWindow window = GetTopWindow() as ForemanWindow;
        if (window == null)
        {
            return null;
        }
        ForemanUI.ForemanNode node = window.mainNode;
        ForemanUI.ForemanCellNode cellNode = node.GetMantoFirstCellNode();
        return cellNode;
    }
    public override void StepProcess()
    {
        base.StepProcess();
        ForemanWindow window = GetTopWindow() as ForemanWindow;
        ForemanUI.ForemanNode node = window.mainNode;
        // The cell comes from the virtual hook, so TouchForemanChangeButtonStep reuses this whole
        // method with its own cell choice. A null cell ends the step.
        ForemanUI.ForemanCellNode cellNode = GetForemanCellNode();
        if (cellNode == null)
        {
            StepEnd();
            return;
        }
        GObject assignButton = cellNode.foremanButtons.assignButton;
        SetGestures(assignButton, assignButton);

        // The active list of foreman cells becomes _mainList and is passed to ForbiddenTouchEffect
        // once the gesture is set.
        _mainList = node.activeList;
        ForbiddenTouchEffect(_mainList);
    }

    public override bool CanTouchEvent()
    {
        // Only the guide config with Id 51 disables touch events; every other id defers to the
        // base class.
        if (GuideConfig.Id == 51)
        {
            return false;
        }
        return base.CanTouchEvent();
    }


}
public class ForemanNodeClickHireButtonStep : NPCGuideStep
{
    public ForemanNodeClickHireButtonStep()
    {

    }

    public override void StepProcess()
    {
        base.StepProcess();

        ForemanWindow window = GetTopWindow() as ForemanWindow;
        SetGestures(window.mainNode.guideTouch, window.mainNode.hireButton);
    }
}

public class RemindForemanNodeClickHireButtonStep : NPCGuideStep
{
    public RemindForemanNodeClickHireButtonStep()
    {
        // The handler is registered in the constructor. Each post of
        // "GuideStepInTouchBlockButtonNotification" routes to CheckCanStepEnd for as long as the
        // registration lasts.
        NotificationCenter.Default.Register("GuideStepInTouchBlockButtonNotification", this, (msg) =>
        {
            CheckCanStepEnd();
        });
    }

    /// <summary>
    /// Ends the step only when GuideConfig is set, so a step without a configuration ignores the
    /// notification.
    /// </summary>
    void CheckCanStepEnd()
    {
        if (GuideConfig != null)
        {
            StepEnd();
        }
    }

    public override void StepProcess()
    {
        base.StepProcess();

        ForemanWindow window = GetTopWindow() as ForemanWindow;
        SetGestures(window.mainNode.guideTouch, window.mainNode.hireButton);
    }
}

public class TouchForemanImproveButtonStep : NPCGuideStep
{
    public TouchForemanImproveButtonStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        ForemanWindow window = GetTopWindow() as ForemanWindow;
        GObject upgradeButton = window.mainNode.currentNode.currentButtons.improveBtn;
        // Turns "isShowSlide" off before targeting the improve button of the current foreman node.
        Common.SetBoolToUserDefaults(false,"isShowSlide");
        SetGestures(upgradeButton, upgradeButton);
    }
}

public class TouchForemanChangeButtonStep : TouchForemanAssignButtonStep
{
    public TouchForemanChangeButtonStep()
    {
    }

    protected override ForemanUI.ForemanCellNode GetForemanCellNode()
    {
        
        // Takes the foremen whose MantoId is 0 and sorts them by Grade in descending order through
        // the negated CompareTo. For example, grades 2, 5 and 3 sort to 5, 3, 2, and the grade-5
        // foreman's cell is returned. List.Sort is not stable, so the order among equal grades is
        // not fixed.
        List<ForemanData> foremanDatas = DataHandler<ForemanDataHandler>.Instance.GetForemanList(x =>
        {
            return x.MantoId == 0;
        });
        foremanDatas.Sort((x, y) => -x.Grade.CompareTo(y.Grade));
        ForemanData foremanData = foremanDatas[0];
        ForemanWindow window = GetTopWindow() as ForemanWindow;
        ForemanUI.ForemanNode node = window.mainNode;
        ForemanUI.ForemanCellNode cellNode = node.GetForemanCellNode(foremanData);
        return cellNode;
    }

    
}

public class TouchForemanCloseButtonStep : NPCGuideStep
{
    public TouchForemanCloseButtonStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        ForemanWindow window = GetTopWindow() as ForemanWindow;
        
        // If the foreman window is no longer on top, the step ends instead of looking for its
        // close button.
        if (window == null)
        {
            StepEnd();
            return;
        }
        
        GObject closeButton = window.mainNode.closeButton;
        SetGestures(closeButton, closeButton);
    }
}

public class RemindForemanAssignButtonStep : NPCGuideStep
{
    public RemindForemanAssignButtonStep()
    {
        // Two handlers are registered. One hides the gesture; the other ends the step through
        // CheckCanStepEnd.
        NotificationCenter.Default.Register("GuideInHideGesturesNotification", this, (msg) =>
        {
            HideGesture();
        });

        NotificationCenter.Default.Register("GuideStepInTouchBlockButtonNotification", this, (msg) =>
        {
            CheckCanStepEnd();
        });
    }

    void CheckCanStepEnd()
    {
        if (GuideConfig != null)
        {
            StepEnd();
        }
    }

    /// <summary>
    /// Hides the global gesture only while IsGuidingStep returns true, so the shared notification
    /// has no effect at other times.
    /// </summary>
    void HideGesture()
    {
        bool ing = IsGuidingStep();
        if (ing == false)
        {
            return;
        }
        GlobalController.Instance.HideGesture();
    }

    public override void StepProcess()
    {
        base.StepProcess();


        ForemanWindow window = GetTopWindow() as ForemanWindow;
        ForemanUI.ForemanNode node = window.mainNode;

        ForemanUI.ForemanCellNode cellNode = node.GetMantoFirstCellNode();
        if (cellNode == null)
        {
            StepEnd();
            return;
        }
        GObject assignButton = cellNode.foremanButtons.assignButton;
        SetGestures(assignButton, assignButton);

        _mainList = node.activeList;
        ForbiddenTouchEffect(_mainList);
    }

    /// <summary>
    /// After base.StepComplete, every active cell's maskStatus is reset to "none". The foreach cast
    /// requires each child of activeList to be a ForemanCellNode.
    /// </summary>
    public override void StepComplete()
    {
        base.StepComplete();
        ForemanWindow window = GetTopWindow() as ForemanWindow;
        ForemanUI.ForemanNode node = window.mainNode;
        if (node == null)
        {
            StepEnd();
            return;
        }
        foreach (ForemanUI.ForemanCellNode cellNode in node.activeList.GetChildren())
        {
            cellNode.maskStatus.selectedPage = "none";
        }
            
    }

    /// <summary>
    /// Runs the upgrade-foreman reminder check on the education node, when it exists, before
    /// base.StepEnd.
    /// </summary>
    public override void StepEnd()
    {
        if(EducationNode.educationNode != null)
            EducationNode.educationNode.CheckHasToRemainUpgradeForeman();
        base.StepEnd();
    }
}

public class ClickUpgradeButtonStep : NPCGuideStep
{
    /// <summary>
    /// Counts upgrade-button taps reported by notification. It starts at 0 and is only incremented
    /// in the handler below.
    /// </summary>
    int index = 0;
    public ClickUpgradeButtonStep()
    {
        NotificationCenter.Default.Register("GuideInHideGesturesNotification", this, (msg) =>
        {
            HideGesture();
        });

        // Each tap notification raises the count. After the first and second taps StepProcess runs
        // again to point at the button; the third tap (index 3) ends the step.
        NotificationCenter.Default.Register("GuideTouchMantoUpgradeBtnNotification", this, (msg) =>
        {
            index++;
            if (index >= 3)
            {
                StepEnd();
            }
            else
            {
                StepProcess();
            }
        });
    }

    void HideGesture()
    {
        bool ing = IsGuidingStep();
        if (ing == false)
        {
            return;
        }
        GlobalController.Instance.HideGesture();
    }

    public override void StepProcess()
    {
        base.StepProcess();
        // The manto cell is chosen by the "mantoId" value in this step's ExtraData. A button whose
        // status page is "disable" ends the step instead of receiving a gesture.
        int mantoId = DictionaryConvert.intValue(GuideConfig.ExtraData, "mantoId");
        MantoNode node = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
        MantoCellNode cellNode = node.GetMantoCellNode(mantoId);
        GObject upgradeBtn = cellNode.activateNode.foremanNode.eduUpNode.upgradeBtn;
        ButtonUI.SmallUpgradeButton button = cellNode.activateNode.foremanNode.eduUpNode.upgradeBtn as ButtonUI.SmallUpgradeButton;
        if (button.status.selectedPage == "disable")
        {
            StepEnd();
            return;
        }
        SetGestures(upgradeBtn, upgradeBtn);
    }
}

public class UpgradeNPCDialogueStep : NPCDialogueStep
{
    public UpgradeNPCDialogueStep()
    {
    }

    public override void ShowTextPrepareEvent()
    {
        base.ShowTextPrepareEvent();
        // The selected page in the current text entry drives the promote window's guideStatus
        // controller for each dialogue line.
        GuideTextConfig textConfig = GetTextData(_playTextIndex);
        string page = textConfig.SelectedPage;
        CowboyPromoteWindow window = GetTopWindow() as CowboyPromoteWindow;
        window.mainNode.guideStatus.selectedPage = page;
    }
}

public class UpgradeNPCDialogue8Step : NPCDialogueStep
{
    public UpgradeNPCDialogue8Step()
    {
    }

    /// <summary>
    /// Adds nothing beyond base.ShowTextPrepareEvent.
    /// </summary>
    public override void ShowTextPrepareEvent()
    {
        base.ShowTextPrepareEvent();
    }
}


public class ForemanUpgradeScrollMantoStep : NPCGuideStep
{
    public ForemanUpgradeScrollMantoStep()
    {
    }

    public override void StepPrepare()
    {
        base.StepPrepare();

        // Chooses the target foreman with the same rule as TouchMantoUpgradeCowboyStep: the first
        // one with a non-null upgrade dictionary, otherwise the first in the list.
        List<ForemanData> foremanes = DataHandler<ForemanDataHandler>.Instance.getInMantoForemansSort();
        ForemanData targetForeman = null;
        foreach(var foreman in foremanes)
        {
            var dic = DataHandler<ForemanDataHandler>.Instance.getCanUpgradeLevelEatFoodDict(foreman.Id);
            if(dic != null)
            {
                targetForeman = foreman;
                break;
            }
        }

        if(targetForeman == null)
        {
            targetForeman = foremanes[0];
        }
        int mantoId = targetForeman.MantoId;

        // Writes the chosen manto id into ExtraData under "mantoId", the same key
        // ClickUpgradeButtonStep reads from its own GuideConfig.
        this.GuideConfig.ExtraData["mantoId"] = mantoId;
        MantoNode node = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
        _mainList = node.list;
        ForbiddenTouchEffect(_mainList);
        // The step does not complete here. Completion waits for ScrollToCentre to invoke
        // ScrollToCentreEvent.
        node.ScrollToCentre(mantoId, ScrollToCentreEvent);
    }

    /// <summary>
    /// Completes the step when the scroll callback arrives, unless the step has already been
    /// destroyed.
    /// </summary>
    void ScrollToCentreEvent()
    {
        if (_isDestroyed)
            return;
        StepComplete();
    }
}

public class ForemanShowUpgradeButtonStep : NPCGuideStep
{
    public ForemanShowUpgradeButtonStep()
    {
    }

    public override void StepPrepare()
    {
        base.StepPrepare();
        // Posts the quick-upgrade notification and completes in the same call, so nothing waits
        // for a listener to act on it.
        GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideCowboyShowQuickUpgradeNotification");
        StepComplete();

    }

    public override void StepComplete()
    {
        base.StepComplete();
    }
}

public class TouchUpgradeForemanStep : NPCGuideStep
{
    public TouchUpgradeForemanStep()
    {
        // Same pair of handlers as RemindForemanAssignButtonStep: one hides the gesture while this
        // step is guiding, the other ends the step when it has a config.
        NotificationCenter.Default.Register("GuideInHideGesturesNotification", this, (msg) =>
        {
            HideGesture();
        });

        NotificationCenter.Default.Register("GuideStepInTouchBlockButtonNotification", this, (msg) =>
        {
            CheckCanStepEnd();
        });
    }

    void HideGesture()
    {
        bool ing = IsGuidingStep();
        if (ing == false)
        {
            return;
        }
        GlobalController.Instance.HideGesture();
    }

    void CheckCanStepEnd()
    {
        if (GuideConfig != null)
        {
            StepEnd();
        }
    }

    public override void StepComplete()
    {
        base.StepComplete();
    }

    /// <summary>
    /// Removes the repeating touchCellNode timer first, so the callback stops once the step ends.
    /// It then runs both reminder checks before base.StepEnd.
    /// </summary>
    public override void StepEnd()
    {
        FairyGUI.Timers.inst.Remove(touchCellNode);
        if (EducationNode.educationNode != null)
        {
        EducationNode.educationNode.CheckHasToRemainAddForeman();
        EducationNode.educationNode.CheckHasToRemainUpgradeForeman();
        }
        base.StepEnd();
    }

    /// <summary>
    /// Set in StepProcess and read by touchCellNode on every timer tick. If no foreman qualifies,
    /// it keeps its earlier value, which is 0 at first.
    /// </summary>
    private int _mantoId;

    public override void StepProcess()
    {
        base.StepProcess();

        // Takes foremen with a nonzero MantoId, sorted by Grade and then Level, both descending.
        // For example, (grade 3, level 5), (3, 8) and (2, 9) sort to (3, 8), (3, 5), (2, 9). The
        // first one that is not at max level and has a non-null upgrade dictionary supplies
        // _mantoId.
        List<ForemanData> foremanes = DataHandler<ForemanDataHandler>.Instance.GetForemanList(x =>
        {
            return x.MantoId != 0;
        });
        foremanes.Sort((x, y) =>
        {
            int order = -x.Grade.CompareTo(y.Grade);
            if(order == 0)
            {
                order = -x.Level.CompareTo(y.Level);
            }

            return order;
        });
        foreach (var foreman in foremanes)
        {
            var dic = DataHandler<ForemanDataHandler>.Instance.getCanUpgradeLevelEatFoodDict(foreman.Id);
            if(!foreman.IsMaxLevel)
            {
                if(!ObjectConvert.isNull(dic))
                {
                    _mantoId = foreman.MantoId;
                    break;
                }
            }
        }

        MantoNode node = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
        _mainList = node.list;
        ForbiddenTouchEffect(_mainList);
        // The call chain is ScrollToCentre, then updatePos once the scroll ends, then a timer that
        // calls touchCellNode.
        node.ScrollToCentre(_mantoId, updatePos);
    }

    /// <summary>
    /// The optional object parameter lets this method serve as a FairyGUI timer callback. It ends
    /// the step when the manto node, the cell or its upgrade button is missing. Otherwise it
    /// cancels any drag on the list and points the gesture at the button.
    /// </summary>
    void touchCellNode(object param = null)
    {
        if (_isDestroyed)
            return;
        MantoNode node = EducationNode.educationNode.GetChildByTabPage("manto") as MantoNode;
        if(node == null)
        {
            StepEnd();

            return;
        }
        MantoCellNode cellNode = node.GetMantoCellNode(_mantoId);
        if (cellNode == null)
        {
            StepEnd();

            return;
        }

        GButton upBtn = cellNode.activateNode.foremanNode.eduUpNode.upgradeBtn;
        if(upBtn == null)
        {
            StepEnd();

            return;
        }

        _mainList.scrollPane.CancelDragging();
        SetGestures(upBtn, upBtn);

    }    

    void updatePos()
    {
        // In FairyGUI, a repeat count of 0 keeps the timer running, so touchCellNode sets the
        // gesture again every 0.1 seconds until StepEnd or ClearGuideData removes it.
        FairyGUI.Timers.inst.Add(0.1f, 0, touchCellNode);
    }

    public override void ClearGuideData()
    {
        // Drops the repeating timer before the base class clears guide data, so no tick runs
        // against cleared state.
        FairyGUI.Timers.inst.Remove(touchCellNode);
        base.ClearGuideData();
    }
}


public class TeamSelectedCowboyEuipStep : NPCGuideStep
{
    public TeamSelectedCowboyEuipStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        BattlePrepareNode node = EducationNode.educationNode.battlePrepareNode;
        BattlePrepareHeroCellNode cell = node.getHeroCellNode();
        // Scrolls the battle-prepare list to the hero cell first. The equipment button's
        // background gets the gesture only in the scroll callback, after the cell is in view.
        node.ScrollToHeroCellNode(cell, () => {
            BattlePrepareSelectButton button = cell.equipmentButton;
            if (button == null)
            {
                StepEnd();
                return;
            }
            SetGestures(button.bg, button.bg);
        });
    }
}

public class SelectWeaponTabStep : NPCGuideStep
{
    public SelectWeaponTabStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();

        BattlePrepareEquipWindow window = GetTopWindow() as BattlePrepareEquipWindow;
        // Completes at once when the equipment window already shows weapons. Otherwise the weapon
        // tab is targeted, or the step ends if that tab is missing.
        if(window.mainNode.type == EquipmentType.Weapon)
        {
            StepComplete();
            return;
        }
        GButton btn = window.mainNode.tabNode.weaponTap;
        if(btn == null)
        {
            StepEnd();
            return;
        }
        SetGestures(btn, btn);
    }
}

public class SelectTheFirstEquipmentToForgeStep : NPCGuideStep
{
    public SelectTheFirstEquipmentToForgeStep()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();

        BattlePrepareEquipWindow window = GetTopWindow() as BattlePrepareEquipWindow;
        // The window chooses the equipment cell. A null cell ends the step; otherwise the cell's
        // forge button gets the gesture.
        BattlePrepareEquipmentCellNode cellNode = window.mainNode.getPrepareEquipmentCellNode();
        if (cellNode == null)
        {
            StepEnd();
            return;
        }
        SetGestures(cellNode.forgeButton, cellNode.forgeButton);
    }
}

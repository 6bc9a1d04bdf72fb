/*
 * Shows a check-in rewards popup with one list cell per check-in day and a grab button that sends
 * the check-in. reload reads CheckInRewardDataHandler to size the list, gray out and lock the
 * button once checked in, and scroll the list. A successful grab blocks input until
 * "DailyDataGetDailyRewardNotification" arrives. That handler plays the reward animation and ends
 * in reload, which makes the window touchable again. _dailyRewardReloadEvent carries reload down
 * to each cell.
 */
using UnityEngine;
using DailyUI;
using FairyGUI;
using EducationUI;
using GameLib.NotificationCenter;

public class DailyRwardsWindow : PopupWindow<DailyRewardsMainNode>
{
    public const string WindowName = "DailyRewardsMainNode";
    private BaseUISource _uiSource;
    /// <summary>
    /// Threshold for the scroll in reload: a SequenceIndex of 15 scrolls down by the list height,
    /// while 14 or less scrolls to the top.
    /// </summary>
    private const int AutoMoveIndex             = 14;
    private DailyRewardReloadEvent _dailyRewardReloadEvent;

	public DailyRwardsWindow()
    {
        _uiSource = new BaseUISource(true, "DailyUI");
        AddUISource(_uiSource);
        PackageName = "DailyUI";
        ResourceName = WindowName;
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.mainNode.closeButton.onClick.Add(CloseBtnEvent);
        _mainNode.mainNode.grabButton.onClick.Add(grabBtnEvent);
        _mainNode.mainNode.list.itemRenderer = rewardItemRenderer;
        _dailyRewardReloadEvent += reload;


        NotificationCenter.Default.Register("DailyDataGetDailyRewardNotification", this,
            msg =>
            {
                playAnimation();
            }
        );
           
        reload();
    }

    public override void CloseBtnEvent()
    {
        base.CloseBtnEvent();
        // Set after the base close runs, so the handler records that the daily window has been
        // shown.
        DataHandler<CheckInRewardDataHandler>.Instance.isShowDailyWindow = true;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        _dailyRewardReloadEvent = null;
        NotificationCenter.Default.RemoveRegister("DailyDataGetDailyRewardNotification", this);
        base.Dispose();
    }

    public void reload()
    {
        // Gives input back after grabBtnEvent blocked it, since reload is the last step of
        // playAnimation.
        touchable = true;
        var dataHander = DataHandler<CheckInRewardDataHandler>.Instance;
        var isGetReward = dataHander.getCheckInRewardData().CheckIn;
        _mainNode.mainNode.list.numItems = dataHander.checkInRewardTotalDays();
        _mainNode.mainNode.grabButton.grayed = isGetReward;
        _mainNode.mainNode.grabButton.touchable = !isGetReward;

        var index = dataHander.getCheckInRewardData().SequenceIndex;
        // Scrolls by the list's own height rather than to a cell, so past the threshold the view
        // moves one screen down.
        var posy = index > AutoMoveIndex ? _mainNode.mainNode.list.height : 0;
        _mainNode.mainNode.list.scrollPane.SetPosY(posy, true);
    }

    void rewardItemRenderer(int index, object obj)
    {
        var node = obj as DailyRewardCellNode;
        node.reload(index, _dailyRewardReloadEvent);
    }

    void grabBtnEvent()
    {
        // Only NoError blocks input. On any other code the window stays touchable and the button
        // can be pressed again.
        var result = DataHandler<CheckInRewardDataHandler>.Instance.webCheckIn();
        if (result == ServerErrorCode.NoError)
        {
            touchable = false;
        }
    }

    void playAnimation()
    {
        var dataHandler = DataHandler<CheckInRewardDataHandler>.Instance;
        // Takes the cell before SequenceIndex, wrapping to the last day when SequenceIndex is 0.
        // Example: with 7 days and SequenceIndex 0, index is 6.
        var index = dataHandler.getCheckInRewardData().SequenceIndex - 1;
        if (index < 0)
        {
            index = dataHandler.checkInRewardTotalDays() - 1;
        }

        var rewardId = dataHandler.getRewardId(index);
        var rewardData = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(rewardId);
        var objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(rewardData.Key);
        // A "foreman" reward opens GetForemanWindow for the highest-id foreman, and nothing is
        // shown if there is none. Any other type animates from the list cell.
        if (objectConfig.Type == "foreman")
        {
            var foremanData = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
            if (foremanData != null)
            {
                GetForemanWindow windwo = new GetForemanWindow(foremanData, true);
                SingletonData<PopupManager>.Instance.ShowWindow(windwo);
            }
        }
        else
        {
            var node = _mainNode.mainNode.list.GetChildAt(index) as DailyRewardCellNode;
            EducationNode.educationNode.BuyObjectAnimation(node, objectConfig, 1, 0.5f, false, null);
            node.playAni();
            
        }


        reload();
    }
}

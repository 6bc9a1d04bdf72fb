/*
 * Shows the merged rewards of all completed orders behind a chest animation. OnInit merges the
 * lists and turns off input. ShowAnimation skips the usual scale tween, plays the chest animation
 * and schedules ShowContentNode for its end, which hands control back and restores input. Closing
 * skips the hide animation and restores the trade progress chest button.
 */
using System.Collections.Generic;
using DG.Tweening;
using EducationUI;
using FairyGUI;
using GameLib.NotificationCenter;
using OrderChestUI;
using Spine.Unity;
using Timers = FairyGUI.Timers;

/// <summary>
/// 大寶箱內容
/// </summary>
public class OrdersChestRewardWindow : PopupWindow<OrdersChestRewardNode>
{
  private BaseUISource _uiSource;
  private SkeletonAnimation _chestSa;
  private List<ObjectKeyCount> _rewardList = new List<ObjectKeyCount>();
  
  /// <summary>
  /// 訂單完成開寶箱的視窗
  /// </summary>
  public OrdersChestRewardWindow()
  {
    _uiSource = new BaseUISource(true, "OrderChestUI");
    AddUISource(_uiSource);
    PackageName = "OrderChestUI";
    ResourceName = "OrdersChestRewardNode";
    BackgroundAlpha = 0;
  }

  public override void Dispose()
  {
    _uiSource.RemovePackage();
    Timers.inst.Remove(ShowContentNode);
    NotificationCenter.Default.Post("GuideStepSecondPieceRewardShowNotification");
    base.Dispose();
  }

  protected override void OnInit()
  {
    base.OnInit();
    CanAppQuit = false;
    ProhibitAppQuit = false;
    GlobalController.Instance.controlType = GlobalControlType.Animation;

    _chestSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_287", 2, _mainNode.chestGraph);
    _mainNode.contentNode.closeButton.onClick.Add(CloseBtnEvent);
    _mainNode.contentNode.rewardList.itemRenderer = ListItemRenderer;
    
    // The lists of every completed reward id are folded into one by MergeObjectList, and the row
    // count is taken after the loop.
    foreach (var rewardId in DataHandler<OrderDataHandler>.Instance.CompleteRewardIds)
    {
      var list = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(rewardId);
      _rewardList = ConfigHandler<ObjectDataHandler>.Instance.MergeObjectList(_rewardList, list);
    }
    _mainNode.contentNode.rewardList.numItems = _rewardList.Count;
    // Input stays off until ShowContentNode finishes the content transition.
    touchable = false;
  }

  protected override void ShowAnimation(TweenCallback callback)
  {
    GameSoundManager.playSFX(CommonDefine.PopupWindowSFX);
    // 不要動畫效果
    SetScale(1,1);
    // The callback runs at once at full scale, so no show tween plays.
    callback();
    DoShowAnimationTime = 0;
    
    // 隱藏原本的標記
    if (EducationNode.educationNode != null)
    {
      var progressNode = EducationNode.educationNode.tradeNode.GetProgressNode();
      progressNode.chestBtn.visible = false;
    }

    var track = _chestSa.setAnimationForTrack(0, "ui1", false);
    // ShowContentNode runs once, when the chest animation track ends.
    Timers.inst.Add(track.AnimationEnd, 1, ShowContentNode);
  }

  private void ListItemRenderer(int index, GObject obj)
  {
    var node = (CommonUI.ObjectIconNode3)obj;
    node.Reload(_rewardList[index]);
  }

  /// <summary>
  /// Clears the trade node's reward window flag and reloads it, then shows the progress chest
  /// button again that ShowAnimation hid.
  /// </summary>
  protected override void CloseAndDispose()
  {
    // educationNode gets the same null check ShowAnimation makes, since it may be absent at close
    // time.
    if (EducationNode.educationNode != null)
    {
    EducationNode.educationNode.tradeNode.isShowOrderSectionRewardWindow = false;
    EducationNode.educationNode.tradeNode.Reload();
    var progressNode = EducationNode.educationNode.tradeNode.GetProgressNode();
    if (!ObjectConvert.isNull(progressNode))
    {
      progressNode.Reload();
      progressNode.chestBtn.visible = true;
    }
    }
    base.CloseAndDispose();
  }

  /// <summary>
  /// Closing goes straight to CloseAndDispose with no hide animation.
  /// </summary>
  protected override void DoHideAnimation()
  {
    CloseAndDispose();
  }

  /// <summary>
  /// Control returns to the user before the transition plays. OnShown, touch and the guide
  /// notification wait for the transition to finish.
  /// </summary>
  private void ShowContentNode(object param = null)
  {
    GlobalController.Instance.controlType = GlobalControlType.User;
    _mainNode.showContentTra.Play(() =>
    {
      OnShown();
      touchable = true;
      NotificationCenter.Default.Post("GuideStepPieceRewardShowNotification");
    });
  }
}

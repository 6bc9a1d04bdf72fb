/*
 * Shows the rewards of the current order reward id in a popup. OnInit fetches the reward list and
 * sets the row count, and ListItemRenderer fills each row from that list by index.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;
using OrderChestUI;

/// <summary>
/// OrderChest 顯示獎勵的視窗
/// </summary>
public class OrderChestWindow: PopupWindow<OrderChestUI.OrderChestNode>
{
  private BaseUISource _uiSource;
  private List<ObjectKeyCount> _rewardList;

  /// <summary>
  /// 開啟獲得獎勵視窗
  /// </summary>
  public OrderChestWindow()
  {
    _uiSource = new BaseUISource(true, "OrderChestUI");
    AddUISource(_uiSource);
    PackageName = "OrderChestUI";
    ResourceName = "OrderChestNode";
  }

  public override void Dispose()
  {
    _uiSource.RemovePackage();
    base.Dispose();
  }

  protected override void OnInit()
  {
    base.OnInit();
    _mainNode.rewardList.itemRenderer = ListItemRenderer;
    // The list is read once here, so the rows keep the rewards the window opened with.
    _rewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(DataHandler<OrderDataHandler>.Instance.RewardId);
    _mainNode.rewardList.numItems = _rewardList.Count;
  }

  private void ListItemRenderer(int index, GObject obj)
  {
    var node = (CommonUI.ObjectIconNode3)obj;
    node.Reload(_rewardList[index]);
  }
}

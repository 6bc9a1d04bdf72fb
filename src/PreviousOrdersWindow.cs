/*
 * Lists the alliance's previous trade orders. OnInit calls ReloadCurrentInfoData, then reads the
 * order array from LastInfoData once and sizes the list to it. The status page switches to "none"
 * when the array is empty.
 */
using DG.Tweening;

using FairyGUI;
using Spine.Unity;
using TrainOrdersUI;

/// <summary>
/// 往期订单界面controller
/// </summary>
public class PreviousOrdersWindow : PopupWindow<PreviousOrdersNode>
{
    BaseUISource _uiSource;
    AllianceTradeOrderData[] _orderList;

    public PreviousOrdersWindow() : base()
    {
        _uiSource = new BaseUISource(true, new string[] { 
            "TrainOrdersUI" });
        AddUISource (_uiSource);

        PackageName = "TrainOrdersUI";
        ResourceName = "PreviousOrdersNode";
    }

    public override void Dispose ()
    {
        _uiSource.RemovePackage ();
        base.Dispose ();
    }

    protected override void OnInit ()
    {
        base.OnInit ();

        _mainNode.list.itemRenderer = ListItemRenderer;

        //重新读取最近的往期订单记录
        DataHandler<AllianceDataHandler>.Instance.MyAllianceData.ActivityData.TradeData.ReloadCurrentInfoData ();
        _orderList = DataHandler<AllianceDataHandler>.Instance.MyAllianceData.ActivityData.TradeData.LastInfoData.getAllianceTradeOrderDataList ();

        // The list size equals the array length, so ListItemRenderer's index is always within
        // _orderList.
        _mainNode.list.numItems = _orderList.Length;

        _mainNode.status.selectedPage = _orderList.Length > 0 ? "haveOrders" : "none";
	}

	void ListItemRenderer (int index,GObject item)
	{
		TrainOrdersCellNode cellNode =  item as TrainOrdersCellNode;

		// Each cell is marked as not current before it receives its order.
		cellNode.isCurrent = false;	
		cellNode.orderData = _orderList[index];
    }
}

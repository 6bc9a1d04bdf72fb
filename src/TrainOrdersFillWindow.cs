/*
 * Popup that shows one alliance trade order for filling. It hands the order and a reference to
 * itself to the node in OnInit, so the node works from that order and can reach back to this
 * window.
 */
using UnityEngine;
using FairyGUI;
using TrainOrdersUI;

public class TrainOrdersFillWindow : PopupWindow<TrainOrdersFillNode>
{
	private BaseUISource _uiSource;

	private AllianceTradeOrderData _data;

	public TrainOrdersFillWindow(AllianceTradeOrderData data)
	{
		_uiSource = new BaseUISource(true, "TrainOrdersUI");
		AddUISource(_uiSource);

		PackageName = "TrainOrdersUI";
		ResourceName = "TrainOrdersFillNode";

		_data = data;
	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();

	}

	protected override void OnInit()
	{
		base.OnInit();
		_mainNode.orderData = _data;
		_mainNode.window = this;
	}
}

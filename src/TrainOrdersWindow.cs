/*
 * Train orders popup. OnInit binds the contribution resource display, exposes the node's tip
 * animation node as the public tipsAniNode, and gives the content node a reference to this window
 * before asking it to reload.
 */
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;
using TrainOrdersUI;

public class TrainOrdersWindow : PopupWindow<TrainOrdersNode>
{
	private BaseUISource _uiSource;
	public CommonUI.ConfirmAniNode tipsAniNode;
	public TrainOrdersWindow()
	{
		_uiSource = new BaseUISource(true, "TrainOrdersUI");
		AddUISource(_uiSource);

		PackageName = "TrainOrdersUI";
		ResourceName = "TrainOrdersNode";

	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();

		base.Dispose();

	}

	protected override void OnInit()
	{
		base.OnInit();
		var resourceNode = _mainNode.resourceNode as CommonUI.ResourceNode;
		resourceNode.ResourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(UnionResourceType.Contribution);
		tipsAniNode = _mainNode.tipsAniNode as CommonUI.ConfirmAniNode;

		// Set before reload so the content node already has this window during its first load.
		_mainNode.contentNode._trainOrdersWindow = this;
		_mainNode.contentNode.reload();
	}
}

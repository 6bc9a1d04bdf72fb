/*
 * Debug popup with the same layout as the PVE stage test window, but listing trial layers. Each
 * row shows the layer id and stays grey until that layer is passed. Clicking a row sends an
 * "updateTrailLayerId" request. On success the changed objects are applied, a "Success" notice is
 * shown, the rows are re-rendered and the trial stage views are notified to reload.
 */
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;
using GameHTTP;
using TestUI;

public class TestTrailPassedWindow : PopupWindow<TestPVEStageMainNode>
{
	private BaseUISource _uiSource;

	private List<TrialConfig> _list;
	private bool _isGrayed;

	public TestTrailPassedWindow()
	{
		_uiSource = new BaseUISource(true, "TestUI");
		AddUISource(_uiSource);

		PackageName = "TestUI";
		ResourceName = "TestPVEStageMainNode";

	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();

		base.Dispose();

	}

	protected override void OnInit()
	{
		base.OnInit();

		mainNode.list.itemRenderer = ListItemRenderer;
		mainNode.list.onClickItem.Add(clickItemEvent);

		_list = DataHandler<TrialDataHandler>.Instance.LayerConfigList;
		mainNode.list.numItems = _list.Count;
	}

	private void ListItemRenderer(int index, GObject obj)
	{

		var node = obj as TestCellNode;
		var cellData = _list[index];
		node.data = cellData;
		var isPass = DataHandler<TrialDataHandler>.Instance.checkLayerIdIsPass(cellData.LayerId);
		node.grayed = !isPass;
		// The row label is the numeric layer id, not a localized name.
		node.text = cellData.LayerId.toString(null);
	}

	private void clickItemEvent(EventContext context)
	{
		var node = context.data as TestCellNode;
		if (node.data != null)
		{
			var cellData = node.data as TrialConfig;

			// Cells without data are skipped above, so cellData comes from a rendered row.
			TestPassStage(cellData.LayerId);
		}
	}

	private void TestPassStage(int layerId)
	{
		var request = WebSocketRequest.CreateRequest("Test", "updateTrailLayerId", TestPassStageHandler);
		request.SetParams("layerId", layerId);
		request.RequestStart();

	}

	private void TestPassStageHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == 0)
		{
			var datas = response.Data.toDictionary();
			var changeObject = datas.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

			SingletonData<PopupManager>.Instance.PostNotification("Success");
			// Setting the same count again runs the renderer once more, so checkLayerIdIsPass is
			// read again for every row.
			mainNode.list.numItems = _list.Count;

			GameLib.NotificationCenter.NotificationCenter.Default.Post("TrialStageBattleEndReloadNotification");

		}
	}
}

/*
 * Debug popup that lists every PVE stage from the stage configs and greys the ones not yet passed.
 * Clicking a stage sends a "Test" request that unlocks that chapter and stage. On success the
 * returned changed objects are applied, a "Success" notice is shown, the rows are redrawn so their
 * pass state is read again, and other views are told to reload through a notification.
 */
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;
using GameHTTP;
using TestUI;

public class TestPVEStagePassedWindow : PopupWindow<TestPVEStageMainNode>
{
	private BaseUISource _uiSource;

	private List<PveStageListData> _list;
	private bool _isGrayed;

	public TestPVEStagePassedWindow()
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
		// Built once in OnInit; later refreshes reuse this list and only query pass state again.
		_list = DataHandler<PveDataHandler>.Instance.StageConfigs.getValuesList<int, PveStageListData>();
		mainNode.list.numItems = _list.Count;
	}

	private void ListItemRenderer(int index, GObject obj)
	{
		var node = obj as TestCellNode;
		var cellData = _list[index];
		node.data = cellData;
		var isPass = DataHandler<PveDataHandler>.Instance.checkStageIdIsPass(cellData.StageId);
		// Pass state is read on every render, so resetting numItems after a success brings it up
		// to date.
		node.grayed = !isPass;
		node.text = cellData.Name.LocalizedStringForKey();
	}

	private void clickItemEvent(EventContext context)
	{
		var node = context.data as TestCellNode;
		// Cells whose data was never set are ignored.
		if (node.data != null)
		{
			var cellData = node.data as PveStageListData;

			TestPassStage(cellData.ChapterId, cellData.StageId);
		}
	}

	private void TestPassStage(int chapterId, int stageId)
	{
		var request = WebSocketRequest.CreateRequest("Test", "unlockPveDesignationChapterAndStage", TestPassStageHandler);
		request.SetParams("chapterId", chapterId);
		request.SetParams("stageId", stageId);
		request.RequestStart();

	}

	private void TestPassStageHandler(HTTPRequest request, HTTPMessage response)
	{
		// A non-zero error code leaves the list and the local data unchanged.
		if (response.ErrorCode == 0)
		{
			var datas = response.Data.toDictionary();
			var changeObject = datas.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
			SingletonData<PopupManager>.Instance.PostNotification("Success");
			mainNode.list.numItems = _list.Count;
			GameLib.NotificationCenter.NotificationCenter.Default.Post("reloadBattleEnterNotification");
		}
	}
}

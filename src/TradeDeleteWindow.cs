/*
 * Lets the player mark trade orders and delete them in one request. The list has one fixed header
 * item, so data row i is drawn at index i+1. The renderer records every drawn trade node in
 * _nodes, and deletedEvent scans those nodes for selected delete buttons. After the server
 * answers, the "DeleteOrderSectionResult" notification calls reload, which sorts the data again
 * and rebuilds the list.
 */
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;
using System;
using GameLib.NotificationCenter;
using EducationUI;

public class TradeDeleteWindow : PopupWindow<TradeDeleteNode>
{
	private BaseUISource _uiSource;

	private List<OrderSectionData> _tradeDatas;
	private List<TradeCellNode> _nodes = new List<TradeCellNode>();
	private List<int> _deleteIds = new List<int>();

	public TradeDeleteWindow()
	{
		_uiSource = new BaseUISource(true, "EducationUI");
		AddUISource(_uiSource);

		PackageName = "EducationUI";
		ResourceName = "TradeDeleteNode";

	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();
		NotificationCenter.Default.RemoveRegister("DeleteOrderSectionResult", this);

		base.Dispose();

	}

	protected override void OnInit()
	{
		base.OnInit();

		_tradeDatas = DataHandler<OrderSectionDataHandler>.Instance.GetAllTradeDatas();

		_mainNode.list.itemProvider = ListItemProvider;

		_mainNode.list.itemRenderer = ListItemRenderer;
		_mainNode.deleteButton.onClick.Add(deletedEvent);

		NotificationCenter.Default.Register("DeleteOrderSectionResult", this, (msg) =>
			{
				reload();
			});

		reload();
	}


	private void reload()
	{
		_nodes.Clear();
		// Sorts by ConfigId descending, then orders not cooling down before those that are; ids 5
		// and 3 put 5 first, and two orders with id 5 put IsCooldowning false before true.
		_tradeDatas.Sort((x, y) =>
			{
				var v1 = x.ConfigId.CompareTo(y.ConfigId);
				if (v1 != 0)
				{
					return -v1;
				}
				return x.IsCooldowning.CompareTo(y.IsCooldowning);
			});
		// Setting zero first forces every row to render again, which refills the _nodes list
		// cleared above.
		_mainNode.list.numItems = 0;
		// One more than the data count, for the header item at index 0.
		_mainNode.list.numItems = _tradeDatas.Count + 1;
	}

	private void ListItemRenderer(int index, GObject obj)
	{
		if (index == 0)
		{
			// Index 0 is the header item and carries no order data.
			return;
		}
		var node = obj as TradeCellNode;
		node.OrderSectionData = _tradeDatas.objectValue(index - 1);
		// A cell whose status page is "none" hides its delete button; any other status shows the
		// button unselected in "deleted" mode.
		var isFlashing = node.status.selectedPage == "none";
		node.deletedBtn.selected = false;
		if (isFlashing)
		{
			node.deletedBtn.visible = false;
		}
		else
		{
			node.deletedBtn.visible = true;
			node.deletedBtn.selected = false;
			node.btnType.selectedPage = "deleted";
		}

		node.visible = true;
		if ((node.OrderSectionData != null) && node.OrderSectionData.IsCooldowning)
		{
			// Orders that are cooling down stay in the list and in _nodes but are hidden.
			node.visible = false;
		}
		_nodes.Add(node);
	}

	private string ListItemProvider(int index)
	{
		if (index == 0)
		{
			return "ui://i5c3g3lsj1c9tadisb";
		}
		else
		{
			return "ui://i5c3g3lslp6u3k";
		}
	}

	private void deletedEvent()
	{
		_deleteIds.Clear();
		// Only nodes rendered since the last reload are scanned.
		var selectNodes = _nodes.FindAll(x => x.deletedBtn.selected);
		foreach (var item in selectNodes)
		{
			_deleteIds.Add(item.OrderSectionData.Id);
		}

		DataHandler<OrderSectionDataHandler>.Instance.WebDeleteTrade(_deleteIds);
	}
}

/*
 * Lists the recovery speed-up props, gives each cell a reference back to this window, and can find
 * the first cell that holds props and scroll to it. On closing, it may queue the periodic speed-up
 * props pack popup.
 */
using System.Collections.Generic;
using FairyGUI;
using SpeedUpPropsUI;
using UnityEngine;

public class SpeedUpPropsWindow : PopupWindow<SpeedUpPropsNode>
{
	private BaseUISource _uiSource;

	private List<SpeedUpPropsConfig> _configList;

	public SpeedUpPropsWindow()
	{
		_uiSource = new BaseUISource(true, "SpeedUpPropsUI");
		AddUISource(_uiSource);
		base.PackageName = "SpeedUpPropsUI";
		base.ResourceName = "SpeedUpPropsNode";
	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();
	}

	/// <summary>
	/// Queues the pack popup only if all of these hold: it has never been shown, the pack data
	/// exists, its buy count is below the limit, and its giftPack system is unlocked.
	/// </summary>
	protected override void CloseAndDispose()
	{
		if (!SingletonData<PopupManager>.Instance.HadPopupSpeedUpPropsPackWindow)
		{
			GiftPackData periodicPackData = DataHandler<GiftPackDataHandler>.Instance.GetPeriodicPackData("speedUpPropsPack");
			if (!ObjectConvert.isNull(periodicPackData) && periodicPackData.BuyCount < periodicPackData.Config.BuyLimit && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("giftPack", ObjectConvert.toString(periodicPackData.Config.Id)))
			{
				SingletonData<PopupManager>.Instance.HasToPopupSpeedUpPropsPackWindow = true;
			}
		}
		base.CloseAndDispose();
	}

	protected override void OnInit()
	{
		base.OnInit();
		_mainNode.list.itemRenderer = ListItemRenderer;
		Reload();
	}

	/// <summary>
	/// Setting numItems to zero first makes the list drop its current items, so every row is
	/// rendered again from the freshly fetched config list.
	/// </summary>
	public void Reload()
	{
		_mainNode.list.numItems = 0;
		_configList = DataHandler<SpeedUpPropsDataHandler>.Instance.GetRecoverConfigList();
		_mainNode.list.numItems = _configList.Count;
	}

	/// <summary>
	/// Returns the first child cell with a positive props count after scrolling the list to it, or
	/// null if no cell has any props.
	/// </summary>
	public SpeedUpPropsCellNode GetCellNode(int targetId)
	{
		GObject[] children = _mainNode.list.GetChildren();
		int index = 0;
		foreach (GObject gObject in children)
		{
			SpeedUpPropsCellNode speedUpPropsCellNode = gObject as SpeedUpPropsCellNode;
			if (speedUpPropsCellNode.propsData.Count > 0L)
			{
				_mainNode.list.ScrollToView(index);
				return speedUpPropsCellNode;
			}
			index++;
		}
		return null;
	}

	public SpeedUpPropsCellNode GetCellNode()
	{
		GObject[] children = _mainNode.list.GetChildren();
		int index = 0;
		foreach (GObject gObject in children)
		{
			SpeedUpPropsCellNode speedUpPropsCellNode = gObject as SpeedUpPropsCellNode;
			if (speedUpPropsCellNode.propsData.Count > 0L)
			{
				_mainNode.list.ScrollToView(index);
				return speedUpPropsCellNode;
			}
			index++;
		}
		return null;
	}

	/// <summary>
	/// Gives each cell a reference to this window before reloading it with the config at the same
	/// index.
	/// </summary>
	private void ListItemRenderer(int index, GObject obj)
	{
		SpeedUpPropsCellNode speedUpPropsCellNode = obj as SpeedUpPropsCellNode;
		speedUpPropsCellNode.window = this;
		speedUpPropsCellNode.Reload(_configList[index]);
	}
}

/*
 * Shows the scrolling list of trial layers over a background that moves in parallax with the list.
 * Row 0 is an empty spacer with its own resource, so every renderer and scroll index is offset by
 * one from _list. Reload rebuilds the list from the trial handler and resets the closed-chest
 * bookkeeping the renderer uses to show fog on the last rows. Reload runs in OnInit and again on
 * each trial battle-end notification, and each time it is followed by scrolling to the current
 * unpassed layer. Dispose removes the notification registration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameLib.NotificationCenter;

/// <summary>
/// Trial window.
/// </summary>
public class TrialWindow : PopupWindow<TrialUI.TrialNode>
{
	BaseUISource _uiSource;
	
	List<TrialConfig> _list;

	//背景可滑动的最高距离
	float _bgOverHeight;
	//列表的最高滑动距离
	float _listOverHeight;

    int _closeChestCount;//已关闭宝箱数量

	HashSet<int> _closeChestIndexes = new HashSet<int>();

	/// <summary>
	/// Initializes a new instance of the <see cref="TrialWindow"/> class.
	/// </summary>
	public TrialWindow()
	{
		_uiSource = new BaseUISource(true, new string[] {"TrialUI"});
		AddUISource(_uiSource);
		
		PackageName = "TrialUI";
		ResourceName = "TrialNode";
	}

	public override void Dispose()
	{
		NotificationCenter.Default.RemoveRegister("TrialStageBattleEndNotification", this);
		_uiSource.RemovePackage();
		base.Dispose();
	}

	protected override void OnInit()
	{
		base.OnInit();

		// Scales both background sides by the root-to-screen height ratio, which keeps its aspect;
		// for example, a 1334-high root on a 667-high screen doubles the width and height.
		float ratio = root.height / ScreenParams.Height;

		_mainNode.bg.height *= ratio;
		_mainNode.bg.width *= ratio;

		// This is how far the scaled background reaches below the list's bottom edge, which is the
		// distance the background can travel while the list scrolls.
		_bgOverHeight = _mainNode.bg.height - _mainNode.trialList.height - _mainNode.trialList.y;

		_mainNode.trialList.itemRenderer = ListItemRenderer;

		_mainNode.trialList.itemProvider = ListItemProvider;

		_mainNode.trialList.scrollPane.onScroll.Add(ScrollListEvent);

		Reload();

		// Measured after Reload, so the content height reflects the rows just created.
		_listOverHeight = _mainNode.trialList.scrollPane.contentHeight - _mainNode.trialList.height;

		ScrollListToView();

		//监听刷新列表
		NotificationCenter.Default.Register("TrialStageBattleEndNotification", this, (msg) => {

			Reload();

			ScrollListToView();
		});

        if (Common.GetCurrentLanguage() == "fr")
        {
            _mainNode.titleBg.titleFontSize = 100;
        }
        else
        {
            _mainNode.titleBg.titleFontSize = 130;
        }
	}

	string ListItemProvider(int index)
	{
		//The first item is empty
		if (index == 0)
		{
			return "ui://k1i6p7z2s9o3n";
		}

		return "ui://k1i6p7z2p0bu5";
	}

	void ListItemRenderer(int index, FairyGUI.GObject obj)
	{
		if (index == 0)
		{
            return;
		}

		// Converts the list index to a _list index, so row 1 renders _list[0].
		index--;

		TrialUI.TrialCellNode trialNode = obj as TrialUI.TrialCellNode;

		// Alternates the layout direction per layer: even _list indexes get page 0 and odd ones
		// get page 1.
		trialNode.direction.selectedIndex = index % 2;

		trialNode.Reload(_list[index].LayerId);

		trialNode.cowboyUnderNode.SetPosition(trialNode.cowboyGraph.x - 65, trialNode.cowboyGraph.y - 20, 0);

		trialNode.fogIcon.visible = false;

		//宝箱没打开
		if (trialNode.treasureBtn.type.selectedIndex == 0)
		{
			// HashSet.Add returns false for an index that is already recorded, so only the first
			// render of a closed-chest row raises the count.
			if (_closeChestIndexes.Add(index))
			{
				_closeChestCount += 1;
			}

			// Fog shows only after more than three closed chests have been counted, and only on
			// the last two layers. For example, with 10 layers, indexes 8 and 9 qualify because
			// 10-8=2 and 10-9=1.
			if (_closeChestCount > 3 && _list.Count - index <= 2)
			{
				trialNode.fogIcon.visible = true;
			}
		}
	}

	void Reload()
	{
		// The counter is reset on every reload; each row is counted once even when the renderer
		// runs again during scrolling.
		_closeChestCount = 0;
		_closeChestIndexes.Clear();
		_list = TrialDataHandler.Instance.GetShowList();
		// The total is the layer count plus one because of the spacer row, and setting it re-runs
		// the renderer, which refills the set cleared above.
		_mainNode.trialList.numItems = _list.Count + 1;//First line is empty
		_mainNode.trialList.EnsureBoundsCorrect();
	}

	void ScrollListToView()
	{
		foreach (TrialConfig config in _list)
		{
			bool pass = TrialDataHandler.Instance.checkLayerIdIsPass(config.LayerId);

			if (pass == false && TrialDataHandler.Instance.TrialUserData.LayerId == config.LayerId)
			{
				// Adding one converts back to a list row past the spacer. The loop stops at the
				// first unpassed layer that equals the user's current layer; if none matches, no
				// scroll happens.
				int index = _list.IndexOf(config) + 1;

				_mainNode.trialList.ScrollToView(index);

				break;
			}
		}
	}

	void ScrollListEvent()
	{
		//背景停止滚动
		if (_mainNode.trialList.scrollPane.posY.isZero() || _listOverHeight == 0)
		{
			return;
		}

		// Maps the list's scroll fraction onto the background's overflow. For example, posY 150
		// with a list overflow of 300 and a background overflow of 400 moves the background up by
		// 200.
		_mainNode.bg.y = -(_mainNode.trialList.scrollPane.posY / _listOverHeight * _bgOverHeight);
	}

	public TrialUI.TrialCellNode GetGuideTrialCellNode()
	{
		FairyGUI.GObject[] resultObjs = _mainNode.trialList.GetChildren();

		// Returns the first child that is a trial cell, which skips the spacer row, or null when
		// no such child is currently present.
		foreach (FairyGUI.GObject resultObj in resultObjs)
		{
			var itemNode = resultObj as TrialUI.TrialCellNode;

			if (itemNode != null)
			{
				return itemNode;
			}
		}

		return null;
	}
}

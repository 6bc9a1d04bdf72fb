/*
 * Shows an information popup for a configured object, built either from an ObjectConfig with a
 * count of 1 or from an ObjectKeyCount whose config is looked up. OnInit first calls showWindow,
 * which hands cowboy pieces and foremen to their own windows and closes this one. After that, the
 * main node is still reloaded, and the optional localized description and title replace the
 * defaults. The OK button closes the window and then fires the optional callback once.
 */
using System;
using CheckInfoUI;
using CommonUI;
using CowboyPieceUI;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;
using Spine.Unity;

public class CheckInfoWindow : PopupWindow<CheckInfoPopupNode>
{
	public delegate void CheckInfoWindowOkEvent();

	private BaseUISource _uiSource;

	private ObjectConfig _data;

	private ObjectKeyCount _objectKeyCount;

	private string _type;

	private string _specialDesc;

	private string _specialTitle;

	private bool _isHideCloseBtn;

	/// <summary>
	/// Subscribers run from okBtnEvent, which clears the event afterward so they never run twice.
	/// </summary>
	public event CheckInfoWindowOkEvent _okEvent;

	public CheckInfoWindow(ObjectConfig data, string type = null)
	{
		_uiSource = new BaseUISource(true, "CheckInfoUI");
		AddUISource(_uiSource);
		PackageName = "CheckInfoUI";
		ResourceName = "CheckInfoPopupNode";
		_data = data;
		// An object opened from its config is always shown with a count of 1.
		_objectKeyCount = new ObjectKeyCount(data.Key, 1L);
		_type = type;
	}

	public CheckInfoWindow(ObjectKeyCount objectKeyCount, string specialDesc = null, string specialTitle = null, CheckInfoWindowOkEvent okEvent = null, bool isHideCloseBtn = false)
	{
		_uiSource = new BaseUISource(true, "CheckInfoUI");
		AddUISource(_uiSource);
		PackageName = "CheckInfoUI";
		ResourceName = "CheckInfoPopupNode";
		_specialDesc = specialDesc;
		_specialTitle = specialTitle;
		_objectKeyCount = objectKeyCount;
		// The config is looked up from the key, so it can be null; OnInit then shows the object
		// only through the key-count reload.
		_data = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
		_okEvent += okEvent;
		_isHideCloseBtn = isHideCloseBtn;
	}

	protected override void OnInit()
	{
		base.OnInit();
		showWindow(_data);
		_mainNode.okButton.onClick.Add(okBtnEvent);
		if (_data != null)
		{
			_mainNode.mainNode.reload(_objectKeyCount, _type);
		}
		// A resource is reloaded a second time without the type, so its resources page and reward
		// count are what show.
		if (_objectKeyCount != null && (_data == null || _data.Type == "resource"))
		{
			_mainNode.mainNode.reload(_objectKeyCount);
		}
		if (_specialDesc != null)
		{
			_mainNode.mainNode.descLabel.text = Common.LocalizedStringForKey(_specialDesc);
		}
		if (_specialTitle != null)
		{
			_mainNode.mainNode.title.text = Common.LocalizedStringForKey(_specialTitle);
		}
		// The page is named "node" when the close button stays visible.
		_mainNode.closeBtnstatus.selectedPage = (_isHideCloseBtn ? "hide" : "node");
	}

	private void okBtnEvent()
	{
		// The window closes first, so the callback runs after it has begun closing.
		CloseBtnEvent();
		if (_okEvent != null)
		{
			_okEvent();
			_okEvent = null;
		}
	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();
	}

	private void showWindow(ObjectConfig objConfig)
	{
		// With no config, nothing is redirected and OnInit carries on with its own reloads.
		if (ObjectConvert.isNull(objConfig))
		{
			return;
		}
		if (objConfig.Type == "cowboyPiece")
		{
			CowboyPieceData cacheData = DataHandler<CowboyPieceDataHandler>.Instance.GetCacheData(objConfig.Fid);
			// Any non-null type makes CowboyPieceWindow turn its hire button into a plain close
			// button.
			string type = "yes";
			CowboyPieceWindow popupInstance = new CowboyPieceWindow(cacheData, type);
			SingletonData<PopupManager>.Instance.ShowWindow(popupInstance);
			// This window closes right after the replacement opens, but OnInit still goes on to
			// reload its main node.
			CloseBtnEvent();
		}
		else if (objConfig.Type == "foreman")
		{
			ForemanConfig configData = DataHandler<ForemanDataHandler>.Instance.GetConfigData(objConfig.Fid);
			CowboyPreviewWindow popupInstance = new CowboyPreviewWindow(configData);
			SingletonData<PopupManager>.Instance.ShowWindow(popupInstance);
			CloseBtnEvent();
		}
	}
}

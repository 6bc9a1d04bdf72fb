/*
 * Shows a popup listing the foreman instance ids returned for "cupRank" battle preparation, with
 * confirm and cancel buttons that each fire a caller-supplied callback at most once. The ok
 * callback runs after the confirm button closes the window. The cancel callback runs from the
 * cancel button and from CloseWindowDoEvent, and because the field is cleared after its first
 * call, a later path finds it null.
 */
using FairyGUI;
using System.Collections.Generic;
using CommonUI;
using GameLib.NotificationCenter;

public class AlertNotEquipWeaponWindow : PopupWindow<AlertForemanEquipNode>
{
	private BaseUISource _uiSource;

	public AlertNotEquipWeaponWindow(AlertWindowOkEvent okEvent, AlertWindowCancelEvent cancelEvent)
	{
		_uiSource = new BaseUISource(true, "CommonUI");
		AddUISource(_uiSource);
		_okEvent = okEvent;
		_cancelEvent = cancelEvent;
		PackageName = "CommonUI";
		ResourceName = "AlertForemanEquipNode";
	}

	public event AlertWindowOkEvent _okEvent;
	public event AlertWindowCancelEvent _cancelEvent;
	List<int> _foremanInstanceIds;

	public override void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
	{
		base.CloseWindowDoEvent(removedFromStageEvent);
		DoCancelEvent();
	}

	public override void Dispose()
	{
		NotificationCenter.Default.RemoveRegister(this);
		_uiSource.RemovePackage();
		base.Dispose();
	}


	protected override void OnInit()
	{
		base.OnInit();
		_mainNode.buyBtn.onClick.Add(ConfirmBtnEvent);
		_mainNode.cancelButton.onClick.Add(CancelBtnEvent);
		// The ids are fetched once here, so the list shows the foremen as they were when the
		// window first initialized.
		_foremanInstanceIds = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleForemanIds("cupRank");
		_mainNode.list.itemRenderer = ListItemRenderer;
		_mainNode.list.numItems = _foremanInstanceIds.Count;
	}

	void ListItemRenderer(int index, GObject obj)
	{
		ForemanNotEquipNode node = (ForemanNotEquipNode)obj;
		var foremanId = _foremanInstanceIds.intValue(index);
		node.foremanId = foremanId;
	}

	void ConfirmBtnEvent()
	{
		CloseBtnEvent();
		if (_okEvent != null)
		{
			_okEvent();
			_okEvent = null;
		}
		return;
	}

	void CancelBtnEvent()
	{
		CloseBtnEvent();
		DoCancelEvent();
	}


	/// <summary>
	/// Clearing the event after invoking it keeps the cancel button and the window close from both
	/// running the callback.
	/// </summary>
	private void DoCancelEvent()
	{
		if (_cancelEvent != null)
		{
			_cancelEvent();
			_cancelEvent = null;
		}
	}
}

/*
 * Alliance detail popup for a given id that fills its info node from a cached alliance when one
 * exists, or else requests the data and waits for "AllianceGetInfoNotification". Notification
 * handlers keep the view in sync: quitting closes it, a settings change or a sent mail reloads and
 * plays a confirm animation, member summaries reload the list count, and join results reload the
 * view. Dispose unregisters all six.
 */
using System.Collections.Generic;
using AllianceUI;
using CommonUI;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using UnityEngine;

public class AllianceWindow : PopupWindow<AllianceNode>
{
	private BaseUISource _uiSource;
	private int _allianceId;

	public AllianceWindow(int alliancedId)
	{
		_uiSource = new BaseUISource(true, "AllianceUI");
		AddUISource(_uiSource);
		PackageName = "AllianceUI";
		ResourceName = "AllianceNode";
		_allianceId = alliancedId;
	}

	protected override void OnInit()
	{
		base.OnInit();
		// The same animation node is reused by the settings and mail handlers.
		ConfirmAniNode confirmAniNode = _mainNode.infoNode.confirmNode as ConfirmAniNode;

		_mainNode.infoNode.closeButton.onClick.Add(CloseBtnEvent);

		NotificationCenter.Default.Register("AllianceQuitNotification", this, (msg) =>
		{
			CloseBtnEvent();
		});

		NotificationCenter.Default.Register("AllianceModifySettingsNotification", this, (msg) =>
		{
			_mainNode.infoNode.reload();
			string result = Common.LocalizedStringForKey("Saved successfully");
			confirmAniNode.playAni(result, _mainNode.infoNode.confirmNode.y);
		});

		NotificationCenter.Default.Register("AllianceGetInfoNotification", this, (msg) =>
		{
			var data = msg.UserInfo as AllianceData;
			if (data != null)
			{
				_mainNode.infoNode.allianceData = data;
				_mainNode.infoNode.reload();
			}
		});

		NotificationCenter.Default.Register("PlayerSummaryResult", this, (msg) =>
		{
			var data = msg.UserInfo as List<int>;
			if (data == null) return;
			_mainNode.infoNode.reloadNumItems();
		});

		NotificationCenter.Default.Register("AllianceJoinNotification", this, (msg) =>
		{
			var data = msg.UserInfo as AllianceData;
			if (data == null) return;
			// If the player now belongs to an alliance, the view switches to the player's own
			// alliance; otherwise the result applies only when it is the alliance shown here.
			if (DataHandler<AllianceDataHandler>.Instance.HadAlliance)
			{
				_mainNode.infoNode.allianceData = DataHandler<AllianceDataHandler>.Instance.MyAllianceData;
				_mainNode.infoNode.reload();
			}
			else
			{
				if (data.AllianceId == _mainNode.infoNode.allianceData.AllianceId)
				{
					_mainNode.infoNode.allianceData = data;
					_mainNode.infoNode.reload();
				}
			}
		});

		NotificationCenter.Default.Register("AllianceSendMailNotification", this, (msg) =>
		{
			_mainNode.infoNode.reload();
			// The mail confirmation plays at half the screen height, not at the confirm node's
			// position.
			confirmAniNode.playAni(Common.LocalizedStringForKey("success!"), Screen.height / 2f);
		});

		// Cached data is shown at once and member summaries are requested; the PlayerSummaryResult
		// handler reloads the items when they arrive.
		var allianceCache = DataHandler<AllianceDataHandler>.Instance.GetOutDatedAlliance(_allianceId);
		if (allianceCache != null)
		{
			_mainNode.infoNode.allianceData = allianceCache.Data;
			_mainNode.infoNode.reload();
			allianceCache.Data.GetAllUserIdSummary(ActivityIndicatorType.Always);
		}
		else
		{
			DataHandler<AllianceDataHandler>.Instance.GetAllianceInfo(_allianceId);
		}
	}

	public override void Dispose()
	{
		NotificationCenter.Default.RemoveRegister("AllianceQuitNotification", this);
		NotificationCenter.Default.RemoveRegister("AllianceModifySettingsNotification", this);
		NotificationCenter.Default.RemoveRegister("AllianceGetInfoNotification", this);
		NotificationCenter.Default.RemoveRegister("PlayerSummaryResult", this);
		NotificationCenter.Default.RemoveRegister("AllianceJoinNotification", this);
		NotificationCenter.Default.RemoveRegister("AllianceSendMailNotification", this);
		_uiSource.RemovePackage();
		base.Dispose();
	}
}

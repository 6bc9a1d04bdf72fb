/*
 * Holding window shown while a trial battle finishes. OnInit records the current layer and the
 * battle result, reports the end through TrialEnd, and waits for
 * "TrialStageBattleEndNotification". When that arrives, it opens the result window with the saved
 * layer and result, then closes itself.
 */
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;
using TrialUI;

public class TrialFightingWindow : PopupWindow<TrialFightingNode>
{
	private BaseUISource _uiSource;
	private int _layerId;
	private bool _win;

	public TrialFightingWindow()
	{
		_uiSource = new BaseUISource(true, "TrialUI");
		AddUISource(_uiSource);

		PackageName = "TrialUI";
		ResourceName = "TrialFightingNode";
	}

	public override void Dispose()
	{
		// Removes the listener so no result window opens from this instance after disposal.
		NotificationCenter.Default.RemoveRegister("TrialStageBattleEndNotification", this);
		_uiSource.RemovePackage();

		base.Dispose();
	}

	protected override void OnInit()
	{
		base.OnInit();
		CanAppQuit = false;

		var trialData = DataHandler<TrialDataHandler>.Instance.TrialUserData;
		// The layer and result are captured before TrialEnd runs, and these captured values are
		// what the result window shows.
		_layerId = trialData.LayerId;
		_win = DataHandler<TrialDataHandler>.Instance.GetCurrentBattleEndResults();
		DataHandler<TrialDataHandler>.Instance.TrialEnd(_win);

		NotificationCenter.Default.Register("TrialStageBattleEndNotification", this, (msg) =>
		{
			BattleEndEvent(msg);
		});
	}

	private void BattleEndEvent(NotificationMessage msg)
	{
		var resultWindow = new BattleOverUI.BattleTrialResultWindow(_layerId, _win);
		SingletonData<PopupManager>.Instance.ShowWindow(resultWindow);
		CloseBtnEvent();
	}
}

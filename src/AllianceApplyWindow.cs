/*
 * Lets the player type an application message and send a join request for the alliance id given at
 * construction. The window stays open until "AllianceJoinNotification" arrives and then closes
 * itself. Dispose unregisters that notification and the button handler.
 */
using CommonUI;
using FairyGUI;
using GameLib.ExpressionExtension;
using GameLib.NotificationCenter;

public class AllianceApplyWindow : PopupWindow<AllianceApplyNode>
{
	private BaseUISource _uiSource;
	private int _allianceId;

	public AllianceApplyWindow(int allianceId)
	{
		_uiSource = new BaseUISource(true, "CommonUI");
		AddUISource(_uiSource);
		PackageName = "CommonUI";
		ResourceName = "AllianceApplyNode";
		_allianceId = allianceId;
	}

	/// <summary>
	/// Read from the input field at click time, so the message sent is whatever is typed when
	/// confirm is pressed.
	/// </summary>
	private string _info
	{
		get
		{
			return _mainNode.applyDesLabel.inputTextField.text;
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		_mainNode.confirmButton.onClick.Add(joinBtnEvent);
		NotificationCenter.Default.Register("AllianceJoinNotification", this, (msg) =>
		{
			CloseBtnEvent();
		});
	}

	public override void Dispose()
	{
		NotificationCenter.Default.RemoveRegister("AllianceJoinNotification", this);
		_mainNode.confirmButton.onClick.Remove(joinBtnEvent);
		_uiSource.RemovePackage();
		base.Dispose();
	}

	private void joinBtnEvent()
	{
		DataHandler<AllianceDataHandler>.Instance.JoinAlliance(_allianceId, _info);
	}

}

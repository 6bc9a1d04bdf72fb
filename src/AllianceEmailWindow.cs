/*
 * Compose form for an alliance mail with title and content inputs. Content length is checked on
 * each edit, and a prompt appears above 240. Sending is blocked while the title is empty or that
 * prompt shows, and a bad-word hit in either field opens an alert instead of sending. The window
 * closes only when "AllianceSendMailNotification" arrives.
 */
using CommonUI;
using FairyGUI;
using GameLib.ExpressionExtension;
using GameLib.NotificationCenter;

public class AllianceEmailWindow : PopupWindow<AllianceEmailNode>
{
	private BaseUISource _uiSource;

	public AllianceEmailWindow()
	{
		_uiSource = new BaseUISource(true, "CommonUI");
		AddUISource(_uiSource);
		PackageName = "CommonUI";
		ResourceName = "AllianceEmailNode";
	}

	private string _contenInfo
	{
		get { return _mainNode.contentLabel.inputTextField.text; }
	}

	private string _titleInfo
	{
		get { return _mainNode.titleLabel.inputTextField.text; }
	}

	protected override void OnInit()
	{
		base.OnInit();
		this._mainNode.confirmButton.onClick.Add(sendBtnEvent);
		_mainNode.contentLabel.onChanged.Add(updateContentText);
		NotificationCenter.Default.Register("AllianceSendMailNotification", this, (msg) =>
		{
			CloseBtnEvent();
		});
	}

	public override void Dispose()
	{
		NotificationCenter.Default.RemoveRegister("AllianceSendMailNotification", this);
		this._mainNode.confirmButton.onClick.Remove(sendBtnEvent);
		_mainNode.contentLabel.onChanged.Remove(updateContentText);
		_uiSource.RemovePackage();
		base.Dispose();
	}

	void updateContentText()
	{
		// The prompt's visibility doubles as the length flag that sendBtnEvent checks before
		// sending.
		_mainNode.contentPromptLabel.visible = _contenInfo.GetUTF8Length()>240;
	}

	void sendBtnEvent()
	{
		if (string.IsNullOrEmpty(_titleInfo))
		{
			_mainNode.titlePromptLabel.visible = true;
			return;
		}

		if (_mainNode.contentPromptLabel.visible)
		{
			return;
		}

		// Both fields are checked with the Crosstales BWF bad-word manager; a match in either
		// field stops the mail from being sent.
		bool isContainsTitle = Crosstales.BWF.Manager.BadWordManager.Contains(_titleInfo);
		bool isContainsContent = Crosstales.BWF.Manager.BadWordManager.Contains(_contenInfo);
		if (isContainsTitle || isContainsContent)
		{
			var title = Common.LocalizedStringForKey("hadBadWordWindowTitle");
			var content = Common.LocalizedStringForKey("hadBadWordWindowContent");
			var window = new AlertSurePopupWindow(title, content);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}
		else DataHandler<AllianceDataHandler>.Instance.SendAllianceMail(_titleInfo, _contenInfo);
	}
}

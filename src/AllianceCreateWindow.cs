/*
 * Alliance create or settings form whose status page comes from the constructor; the node holds
 * the form while this window reacts to notifications. Create or settings success closes the
 * window, quitting reloads the node, a symbol notification updates the chosen symbol and its icon,
 * and resource reloads refresh the create button. Dispose removes all five registrations.
 */
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class AllianceCreateWindow : PopupWindow<AllianceUI.AllianceCreateNode>
{
	private BaseUISource _uiSource;
	private string _page;

	public AllianceCreateWindow(string page)
	{
		_uiSource = new BaseUISource(true, "AllianceUI");
		AddUISource(_uiSource);
		PackageName = "AllianceUI";
		ResourceName = "AllianceCreateNode";
		_page = page;
	}

	protected override void OnInit()
	{
		base.OnInit();

		NotificationCenter.Default.Register("AllianceModifySettingsNotification", this, (msg) =>
		{
			// Touch is re-enabled before the window closes.
			touchable = true;
			CloseBtnEvent();
		});

		NotificationCenter.Default.Register("AllianceCreateNotification", this, (msg) =>
		{
			CloseBtnEvent();
		});

		NotificationCenter.Default.Register("AllianceQuitNotification", this, (msg) =>
		{
			_mainNode.reload();
		});

		NotificationCenter.Default.Register("AllianceSymbolNotification", this, (msg) =>
		{
			// UserInfo carries the icon index posted by AllianceSymbolWindow, and the file name is
			// built from it, e.g. symbol 3 gives "AllianceIcon3.png".
			_mainNode.symbol = msg.UserInfo.toInt(0);
			_mainNode.allianceIcon.icon = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", _mainNode.symbol));
		});


		NotificationCenter.Default.Register("ResourceDataReload", this, (msg) =>
		{
			_mainNode.refreshCreateBtnStatus();
		});

		_mainNode.status.selectedPage = _page;
	}
	public override void Dispose()
	{
		NotificationCenter.Default.RemoveRegister("AllianceCreateNotification", this);
		NotificationCenter.Default.RemoveRegister("AllianceModifySettingsNotification", this);
		NotificationCenter.Default.RemoveRegister("AllianceQuitNotification", this);
		NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
		NotificationCenter.Default.RemoveRegister("AllianceSymbolNotification", this);
		_uiSource.RemovePackage();
		base.Dispose();
	}


}

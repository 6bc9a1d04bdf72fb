/*
 * Shows the level-up popup with no background dimming and no popup checks, handing the NPC level,
 * education node and the window itself to the main node in OnInit. Showing skips any animation by
 * calling OnShown directly, which only keeps ProhibitAppQuit set, and hiding closes and disposes
 * at once.
 */
using FairyGUI;
using LevelUpUI;
using CommonUI;

/// <summary>
/// 等级提升系统的弹窗
/// </summary>
public class LevelUpWindow : PopupWindow<LevelUpNode>
{
	#region variable
	/// <summary> BaseUISource对象 </summary>
	private BaseUISource _uiSource;

	private int _npcLv;

	private EducationUI.EducationNode _eduNode;
	#endregion

	#region Constructor
	public LevelUpWindow(int npcLv, EducationUI.EducationNode eduNode)
	{
		_uiSource = new BaseUISource(true, "LevelUpUI");
		AddUISource(_uiSource);

		BackgroundAlpha = 0;
		PackageName = "LevelUpUI";
		ResourceName = "LevelUpNode";

		ClosePopupTriggerGuide = false;
		CheckPopup = false;

		_npcLv = npcLv;
		_eduNode = eduNode;
	}
	#endregion

	#region Override
	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();
	}

	protected override void OnInit()
	{
		base.OnInit();
		ProhibitAppQuit = true;
		_mainNode.npcLv = _npcLv;
		_mainNode.eduNode = _eduNode;
		_mainNode.window = this;
	}

	protected override void OnShown()
	{
		ProhibitAppQuit = true;
	}

	protected override void DoShowAnimation()
	{
		OnShown();
	}

	protected override void DoHideAnimation()
	{
		CloseAndDispose();
	}
	#endregion
}

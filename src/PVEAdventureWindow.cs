/*
 * Popup for the PVE adventure view. It loads the PVE UI package plus background packages for the
 * current chapter and the one before it. The battle button opens the team-choose window for the
 * stage id saved at construction. After a battle it plays the base grow-in animation before
 * OnShown; otherwise it shows at once and runs the education guide check. getStageCellNode looks
 * up a stage cell in the checkpoint list by id.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;
using Spine.Unity;
using Spine;
using GameLib.NotificationCenter;
using Kingdom;
using CommonUI;

/// <summary>
/// 启动时通过双章弹窗
/// </summary>
public class PVEAdventureWindow : PopupWindow<PVEUI.PVEAdventureNode>
{
    public const string WindowResourceName = "PVEAdventureNode";

    BaseUISource _uiSource;

    //战斗back回来 做了个延长处理 用于显示奖励特效
    private bool _battleBack;
    //战斗返回的stageId
    private int _stageId;

    public PVEAdventureWindow(bool battleBack = false) : base()
    {
        int LastcurrentChapter = DataHandler<PveDataHandler>.Instance.PveUserData.ChapterId;

        int currentChapter = DataHandler<PveDataHandler>.Instance.PveUserData.ChapterId - 1;

        // With ChapterId 3 the packages are BattlePVE3BgUI and BattlePVE2BgUI. With ChapterId 1
        // the previous chapter would be 0, so it falls back to 1, both names match, and only one
        // background package is added.
        if (currentChapter <= 0)
        {
            currentChapter = LastcurrentChapter;

        }
        string currentPackage = string.Format("BattlePVE{0}BgUI", LastcurrentChapter);

        string lastPackage = string.Format("BattlePVE{0}BgUI", currentChapter);
        if (currentPackage == lastPackage)
        {
            _uiSource = new BaseUISource(true, new string[] { "PVEUI", currentPackage });
        }
        else
        {
            _uiSource = new BaseUISource(true, new string[] { "PVEUI", currentPackage,lastPackage });
        }
        
        AddUISource(_uiSource);
		PackageName = "PVEUI";
		ResourceName = WindowResourceName;
        _battleBack = battleBack;
        // The stage id is read once here, so the battle button uses the stage that was current
        // when the window was built.
        _stageId = DataHandler<PveDataHandler>.Instance.PveUserData.StageId;

       
	}

    protected override void OnInit()
    {
        base.OnInit();
        mainNode.battleBtn.onClick.Add(battleBtnEvent);

    }
    public override void Dispose()
	{
		// The UI packages are removed before the base window is disposed.
		_uiSource.RemovePackage();
		base.Dispose();
	}

    protected override void DoShowAnimation()
	{
        if (_battleBack)
        {
            base.ShowAnimation(OnShown);
           
        }
        else
        {
            OnShown();
        
            //检查引导
            EducationUI.EducationNode.educationNode.GotoBattleRankEvent();
        }

	}

    /// <summary>
    /// 开始战斗按钮事件
    /// </summary>
    private void battleBtnEvent()
    {
        BattleModeType battleType = BattleModeType.PVE;
        int stageId = _stageId;
        EducationUI.BattleTeamChooseWindow chooseWindow = new EducationUI.BattleTeamChooseWindow(battleType, 0, stageId, 0);
        SingletonData<PopupManager>.Instance.ShowWindow(chooseWindow);
        // The guide is notified after the team-choose window has been handed to PopupManager.
        GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideShowBattleChooseWindowNotification", null, null);
    }

	// 获取提领站节点
	public PVEUI.PVEStageCellNode getStageCellNode(int stageId)
	{
		// A linear scan over the list children. It returns the first PVEStageCellNode whose stage
		// data has a matching StageId, and null if no child matches or a child has no stage data.
		GObject[] gObjects = mainNode.checkpointNode.list.GetChildren();
		foreach (var item in gObjects)
		{
			PVEUI.PVEStageCellNode cell = item as PVEUI.PVEStageCellNode;
			if (cell != null && cell.stageData != null && cell.stageData.StageId == stageId)
			{
				return cell;
			}
		}
		return null;
	}
}

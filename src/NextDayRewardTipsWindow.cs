/*
 * Shows a tip about the player's next-day check-in reward. OnInit makes the confirm button close
 * the window and calls reload. reload reads the reward index from common config, maps it to a
 * reward id and takes the first reward entry for that id. If the entry's object type is "foreman",
 * the status controller switches to the foreman page, which shows a Spine animation, a star grade
 * and a mining-speed label. For any other type, the common reward cell shows the item.
 */
using DG.Tweening;
using FairyGUI;
using NextDayRewardTipsUI;
using CommonUI;
using Spine.Unity;
using System;

public class NextDayRewardTipsWindow : PopupWindow<NextDayRewardTipsNode>
{
    private BaseUISource _uiSource;
    private SkeletonAnimation _sa;

    public NextDayRewardTipsWindow()
    {
        _uiSource = new BaseUISource(true, "NextDayRewardTipsUI");
        AddUISource(_uiSource);
        
        PackageName = "NextDayRewardTipsUI";
        ResourceName = "NextDayRewardTipsNode";
    }

    protected override void OnInit() {
        base.OnInit();

		_mainNode.sureBtn.onClick.Add( CloseBtnEvent );

        reload();
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
		
        base.Dispose();
    }


    private void reload()
    {
		_mainNode.DescLabel.text = Common.LocalizedStringForKey( "NextDayRewardTips" );
		
		int index = ConfigHandler<CommonDataHandler>.Instance.nextDayRewardIndex;

		int id = DataHandler<CheckInRewardDataHandler>.Instance.getRewardId( index );

		ObjectKeyCount item = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward( id );

		// The cell is fetched for every reward but is only filled in the non-foreman branch.
		CommonRewardCellNode cell = _mainNode.nextRewardNode as CommonRewardCellNode;

        ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(item.Key);

        bool isForeman = config.Type == "foreman";

        // The page name has to match the controller pages in the UI package: "foreman" or "none".
        _mainNode.status.selectedPage = isForeman ? "foreman" : "none";

        if( isForeman )
        {
            ForemanConfig foremanConfig = DataHandler<ForemanDataHandler>.Instance.GetConfigData( config.Fid );

            string aniName = string.Format( "Foreman{0}", foremanConfig.Id );

            _sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph( aniName, 2f, _mainNode.foremanGraph );
            _mainNode.foremanGraph.scale = new UnityEngine.Vector2( 2.7f, 2.7f );

            _sa.runSeriesAnimation( new string[] { "watch_hold2", "watch_hold1" }, 0, false );

            StarGradeNode gradeNode = _mainNode.gradeNode as StarGradeNode;
            gradeNode.reload( foremanConfig.DefaultGrade );

            // The localized format wraps the speed multiplier in a UBB size tag, so it renders
            // larger than the surrounding text.
            _mainNode.miningLabel.text = string.Format( Common.LocalizedStringForKey( "Mining Speed [size=150]X{0}[/size]" ), foremanConfig.OreSpeedRate );
        }
        else
        {
            cell.reload( item, false );
        }
    }
}

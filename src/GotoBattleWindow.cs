/*
 * Generic base for battle-preparation popups. A caller sets currentModeType and battleTeamCount,
 * then calls gotoBattle with the action that starts the battle. gotoBattle checks the prepared
 * team for that mode and then runs the action, asks before running it, or only warns. The server's
 * battle-begin replies arrive as notifications registered in OnInit. These hand the team to
 * BattleDataHandler and then load the battle map scene or open a trial or raid fighting window.
 */
using CommonUI;
using FairyGUI;
using UnityEngine;
using GameUISource;
using GameLib;
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class GotoBattleWindow<T> : PopupWindow<T> where T : GComponent  {
    /// <summary>
    /// Chooses which check gotoBattle runs and which battle key BattlePrepareDataHandler looks up.
    /// </summary>
    public BattleModeType currentModeType;
    public int battleTeamCount;
    /// <summary>
    /// Holds the team members passed to BattleBegin when a PVE, trial or raid battle starts. The
    /// base getInBattleIndex only empties it, so subclasses override that method to fill it.
    /// </summary>
    protected List<int> _inBattleList = new List<int>();

    protected override void OnInit() {
        base.OnInit ();
        // Cup rank and league replies share battleBeginResult, which starts the battle from
        // battleTeamCount; the other three start from _inBattleList. Each name must match its
        // RemoveRegister in Dispose.
        NotificationCenter.Default.Register("CupRankBattleBeginResult", this, (NotificationMessage msg)=>{
            battleBeginResult(msg);
        });

        NotificationCenter.Default.Register("LeagueBattleBeginResult", this, (NotificationMessage msg)=>{
            battleBeginResult(msg);
        });

        NotificationCenter.Default.Register("PveStageBattleBeginNotification", this, (NotificationMessage msg)=>{
            pveBattleBeginResult();
        });
        NotificationCenter.Default.Register("TrialStageBattleBeginNotification", this, (NotificationMessage msg)=>{
            trialBattleBeginResult();
        });
        NotificationCenter.Default.Register("RaidBattleBegin", this, (NotificationMessage msg)=>{
            raidBattleBeginResult();
        });

    }
    public override void Dispose() {
        NotificationCenter.Default.RemoveRegister("CupRankBattleBeginResult", this);
        NotificationCenter.Default.RemoveRegister("LeagueBattleBeginResult", this);
        NotificationCenter.Default.RemoveRegister("PveStageBattleBeginNotification", this);
        NotificationCenter.Default.RemoveRegister("TrialStageBattleBeginNotification", this);
        NotificationCenter.Default.RemoveRegister("RaidBattleBegin", this);
        base.Dispose();
    }

    /// <summary>
    /// PVE uses KofBattle, the three raid modes share RaidBattle, Trial has its own check, and
    /// every other mode falls through to SoloBattle.
    /// </summary>
    public void gotoBattle(AlertWindowCancelEvent doEvent)
    {
        if (currentModeType == BattleModeType.PVE)
        {
            KofBattle(doEvent);
        }
        else if(currentModeType == BattleModeType.Trial)
        {
            TrialBattle(doEvent);
        }
        else if(currentModeType == BattleModeType.Raid1 || currentModeType == BattleModeType.Raid2 || currentModeType == BattleModeType.Raid3)
        {
            RaidBattle(doEvent);
        }
        else
        {
            SoloBattle(doEvent);
        }
    }
    
    private void TrialBattle(AlertWindowCancelEvent doEvent)
    {
        var bkey = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleKeyByModeType(currentModeType);
        int teamCount = DataHandler<BattlePrepareDataHandler>.Instance.GetTeamRealityCount(bkey, battleTeamCount);
        
        // The difference is the number of open slots. For example, battleTeamCount 5 with 3 real
        // members gives 2, so the alert offers to continue and runs doEvent on confirm. With 0
        // members the alert has no confirm action, so the battle cannot start from here. With no
        // open slots, doEvent runs at once.
        var empytCount = battleTeamCount - teamCount;
        if (empytCount > 0 )
        {
            string tipsStr =Common.LocalizedStringForKey("BattlePrepareInfoNodeTipsKey");
            string content =string.Format(tipsStr, battleTeamCount,empytCount);
            SimpleAlertWindow alertWindow;

            if(teamCount == 0)
            {
                doEvent = null;
                alertWindow = new SimpleAlertWindow(Common.LocalizedStringForKey("INSUFFICIENT TEAM"), content);
            }
            else
            {
                alertWindow = new SimpleAlertWindow(Common.LocalizedStringForKey("INSUFFICIENT TEAM"), content,()=>
                {
                    doEvent();
                });
            }
            SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
        }
        else
        {
            doEvent();
        }
    }

    private void RaidBattle(AlertWindowCancelEvent doEvent)
    {
        // Uses the same open-slot check as TrialBattle, applied to the raid modes.
        var bkey = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleKeyByModeType(currentModeType);
        int teamCount = DataHandler<BattlePrepareDataHandler>.Instance.GetTeamRealityCount(bkey, battleTeamCount);

        var empytCount = battleTeamCount - teamCount;
        if (empytCount > 0 )
        {
            string tipsStr =Common.LocalizedStringForKey("BattlePrepareInfoNodeTipsKey");
            string content =string.Format(tipsStr, battleTeamCount,empytCount);
            SimpleAlertWindow alertWindow;

            if(teamCount == 0)
            {
                doEvent = null;
                alertWindow = new SimpleAlertWindow(Common.LocalizedStringForKey("INSUFFICIENT TEAM"), content);
            }
            else
            {
                alertWindow = new SimpleAlertWindow(Common.LocalizedStringForKey("INSUFFICIENT TEAM"), content,()=>
                {
                    doEvent();
                });
            }
            SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
        }
        else
        {
            doEvent();
        }
    }
    
    private void SoloBattle(AlertWindowCancelEvent doEvent)
    {
        var bkey = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleKeyByModeType(currentModeType);
        // Unlike the other modes there is no partial start: if CheckTeamCount fails, the player
        // only gets a warning that names the required count.
        var isEnough = DataHandler<BattlePrepareDataHandler>.Instance.CheckTeamCount(bkey, battleTeamCount);
        if (!isEnough)
        {
            doEvent = null;
            string content = string.Format(Common.LocalizedStringForKey("TEAM LESS THAN {0} SUPERVISORS!"), battleTeamCount);
            var alertWindow = new SimpleAlertWindow(Common.LocalizedStringForKey("INSUFFICIENT TEAM"), content);
            SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
        } else {
            doEvent();
        }
    }

    private void KofBattle(AlertWindowCancelEvent doEvent)
    {
        var bkey = DataHandler<BattlePrepareDataHandler>.Instance.GetBattleKeyByModeType(currentModeType);
        int teamCount = DataHandler<BattlePrepareDataHandler>.Instance.GetTeamRealityCount(bkey, battleTeamCount);

        var empytCount = battleTeamCount - teamCount;
        if (empytCount > 0 )
        {
            // The localization key is the English text itself, with FairyGUI color tags; {0} is
            // the team size and {1} the number of empty slots.
            string tipsStr =Common.LocalizedStringForKey("you could take [color=#FFFFFF]{0}[/color] cowboys into the battle, but [color=#FFFFFF]{1}[/color] slot is still empty. continue to battle?");
            string content =string.Format(tipsStr, battleTeamCount,empytCount);
            SimpleAlertWindow alertWindow;

            if(teamCount == 0)
            {
                doEvent = null;
                alertWindow = new SimpleAlertWindow(Common.LocalizedStringForKey("INSUFFICIENT TEAM"), content);
            }
            else
            {
                alertWindow = new SimpleAlertWindow(Common.LocalizedStringForKey("INSUFFICIENT TEAM"), content,()=>
                {
                    doEvent();
                });
            }
            SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
        }
        else
        {
            doEvent();
        }
    }

    private void battleBeginResult(NotificationMessage msg)
    {
        if (msg == null)
            return;

        // Proceeds for SUCCESS and for the not-found-enemy and not-found-user codes; any other
        // error code does nothing here.
        var httpResult = msg.UserInfo as GameHTTP.HTTPMessage;
        if (httpResult.ErrorCode == ServerErrorCode.NOT_FOUND_ENEMY 
            || httpResult.ErrorCode == ServerErrorCode.NOT_FOUND_USER
            || httpResult.ErrorCode == ServerErrorCode.SUCCESS)
        {
            DataHandler<BattleDataHandler>.Instance.BattleBegin(battleTeamCount);
            SingletonData<PopupManager>.Instance.ReloadTransitionScene(SceneName.BATTLE_MAP_SCENE, 1);
        }
    }

    private void pveBattleBeginResult()
    {
        DataHandler<BattleDataHandler>.Instance.BattleBegin(_inBattleList);
        SingletonData<PopupManager>.Instance.ReloadTransitionScene(SceneName.BATTLE_MAP_SCENE, 1);
    }

    protected virtual void getInBattleIndex()
    {
        _inBattleList.Clear();
    }

    private void trialBattleBeginResult()
    {
        DataHandler<BattleDataHandler>.Instance.BattleBegin(_inBattleList);  
        // Trial and raid starts stay in the current scene: they open the fighting window and then
        // close this popup.
        SingletonData<PopupManager>.Instance.ShowWindow<TrialFightingWindow>();
        CloseBtnEvent();
    }

    private void raidBattleBeginResult()
    {
        DataHandler<BattleDataHandler>.Instance.BattleBegin(_inBattleList);
        SingletonData<PopupManager>.Instance.ShowWindow<RaidFightingWindow>();
        CloseBtnEvent();
    }
}

using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using Xunit;
using static GuestLogin;

/// <summary>
/// The battle jobs: a guest logged in against the game server's stand-in, with cowboys, starts each
/// mode's fight from its window and team choose window as the game joins them; a battle plays out
/// on the frame loop (the player taps the shoot button), the mode's result window shows, and what
/// the stand-in answered opens the next stage.
/// </summary>
[Collection("EngineHost")]
public class BattlesJobsTests
{
    /// <summary>Cowboys as the server hands them back in a changeObject: foreman instances 1, 2, ...</summary>
    private static void GiveCowboys(params int[] configIds)
    {
        GiveCowboysOf(1, 1, configIds);
    }

    /// <summary>Cowboys of a grade, at a level that its second tier reaches.</summary>
    private static void GiveCowboysOf(int grade, int level, params int[] configIds)
    {
        Dictionary<string, object> main = new Dictionary<string, object>();
        for (int i = 0; i < configIds.Length; i++)
        {
            main[(i + 1).ToString()] = new Dictionary<string, object>
            {
                { "id", i + 1 }, { "configId", configIds[i] }, { "grade", grade }, { "level", level }, { "tier", level > 1 ? 2 : 0 },
                { "skillIds", new Dictionary<string, object> { { configIds[i].ToString(), new Dictionary<string, object> { { "level", 1 } } } } },
            };
        }
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "foreman", new Dictionary<string, object> { { "main", main } } } });
    }

    private static T Top<T>() where T : class
    {
        return GRoot.inst.GetChildren().OfType<T>().LastOrDefault();
    }

    /// <summary>The hero skills the player set off in the last fight.</summary>
    private static readonly List<HeroSkillBattleData> UsedSkills = new List<HeroSkillBattleData>();

    /// <summary>
    /// The team choose window's duel button, then the battle until window T shows: the player taps
    /// the shoot button as often as it can fire, and the hero skill button when it lights up.
    /// </summary>
    private static T Fight<T>(EducationUI.BattleTeamChooseWindow team, bool shoot = true) where T : Window
    {
        UsedSkills.Clear();
        Tap(team.contentPane.GetChild("duleBtn"));
        for (int i = 0; i < 800 && Top<T>() == null; i++)
        {
            Run(20);
            Battle.BattleNode node = Top<Battle.BattleWindow>()?.contentPane as Battle.BattleNode;
            if (node != null && node.inRound && shoot)
            {
                HostView.Tap(PathOf(node.shootAndSkillNode.shootButton));
                Battle.HeroSkillNode skill = node.shootAndSkillNode.heroSkillNode;
                int before = skill.heroSkillBattleData == null ? 0 : skill.heroSkillBattleData.curCount;
                if (HostView.Tap(PathOf(skill.heroSkillBtn)) && skill.heroSkillBattleData.curCount < before)
                {
                    UsedSkills.Add(skill.heroSkillBattleData);
                }
            }
        }
        Run(30);
        return Top<T>();
    }

    private static long Gold()
    {
        return ObjectConvert.toLong(ModuleManager.Instance.GetValueByDeserialize("resource").dictionaryValue("main").dictionaryValue("1")["count"], 0);
    }

    [Fact]
    public void PveStageIsFoughtInABattleWhoseWinOpensTheNextStageWithItsRewardAndItsIdleOutput()
    {
        using GuestLogin game = new GuestLogin(home: true);
        GiveCowboys(1, 2, 3);
        PveDataHandler pve = DataHandler<PveDataHandler>.Instance;
        Assert.Equal(1, pve.PveUserData.StageId);
        long gold = Gold();

        var team = new EducationUI.BattleTeamChooseWindow(BattleModeType.PVE, 0, 1);
        team.Show();
        Run(5);
        Assert.Equal("team: [color=#FFFFFF]3[/color]/3", team.contentPane.GetChild("teamLabel").text);
        BattleOverUI.BattlePVEResultWindow result = Fight<BattleOverUI.BattlePVEResultWindow>(team);

        Assert.NotNull(result);
        Assert.Equal(1, game.Server.Received("Pve", "end"));
        Assert.Equal("win", ((BattleOverUI.BattlePVEResultNode)result.contentPane).status.selectedPage);
        Assert.NotEmpty(UsedSkills);
        Assert.Equal(2, pve.PveUserData.StageId);
        Assert.Equal(gold + 500, Gold());

        // Back home: the battle and its result are taken away.
        Tap(result.contentPane.GetChild("confirmButton"));
        Run(30);
        Assert.Null(Top<Battle.BattleWindow>());
        Assert.Null(Top<BattleOverUI.BattlePVEResultWindow>());

        // The won stage's output (10 gold a 5 s) runs from then; the adventure's get button collects it.
        System.Threading.Thread.Sleep(5200);
        PopupManager.Instance.ShowWindow(new PVEAdventureWindow(true));
        PVEUI.PVEAdventureNode adventure = Shown<PVEAdventureWindow>().mainNode;
        Run(70);
        game.Send("Pve", "collect", () => Tap(adventure.getBtn));
        Assert.True(Gold() >= gold + 510, "gold " + Gold());
        Assert.True(adventure.getBtn.grayed);
    }

    [Fact]
    public void AdventureOpensFromTheBattleTabAfterItsGuideAndItsBattleButtonLeadsToTheTeam()
    {
        HomeTests.WithNewPlayer(() =>
        {
            // As a level-up's answer opens them: the battle tab and the PVE adventure. The tab's
            // first visit triggers the adventure's guide, which the player taps through; the card
            // then plays its unlock animation.
            ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "unlockSystem", new Dictionary<string, object> { { "battleTab", true }, { "pveBattle", true } } } });
            EducationUI.EducationNode home = EducationUI.EducationNode.educationNode;
            // The tab shows as its own guide (31, BattleTabTests) ends.
            DataHandler<GuideDataHandler>.Instance.ConstraintSaveGuideData(31);
            home.UnlockTabBtn("battleTab");
            Tap(home.battleTabBtn);
            Run(60);
            Assert.True(GlobalController.Instance.HadGuideLayer());
            Tap(GlobalController.Instance.GuideLayer.touchGuideNode);
            RunUntil(() => !GlobalController.Instance.HadGuideLayer(), 300);
            Assert.False(GlobalController.Instance.HadGuideLayer());

            // With cowboys (their list shows the cards again), the adventure card opens its window.
            GiveCowboys(1, 2, 3);
            Tap(home.groundNode.battePrepareGroundNode.barBuildingBtn);
            EducationUI.BattleRankCellNode card = home.battlePrepareNode.getBattleRankCellNode(BattleModeType.PVE);
            Assert.Equal("adventure", card.status.selectedPage);
            Tap(card.bg);
            Run(30);
            var adventure = Top<PVEAdventureWindow>();
            Assert.NotNull(adventure);
            Tap(adventure.mainNode.battleBtn);
            var team = Top<EducationUI.BattleTeamChooseWindow>();
            Assert.NotNull(team);
            Assert.Equal("1-1 enemys", team.contentPane.GetChild("enemyLabel").text);
            // The windows go, with what they listen to, before the home's test leaves the home.
            team.Dispose();
            adventure.Dispose();
        });
    }

    [Fact]
    public void TrialLayerIsFoughtOnPowerAndItsWinOpensTheNextLayer()
    {
        using GuestLogin game = new GuestLogin(home: true);
        GiveCowboys(1, 2, 3);
        TrialDataHandler trial = DataHandler<TrialDataHandler>.Instance;
        Assert.Equal(1, trial.TrialUserData.LayerId);

        // The cave's list: the open layer's chest leads to the layer's info, its OK to the team.
        new TrialWindow().Show();
        Run(5);
        GObject[] rows = Top<TrialWindow>().contentPane.GetChild("trialList").asCom.GetChildren();
        TrialUI.TrialCellNode open = rows.OfType<TrialUI.TrialCellNode>().First(r => r.treasureBtn.touchable);
        Tap(open.treasureBtn);
        Tap(Top<TrialLevelInfoWindow>().contentPane.GetChild("okBtn"));
        var result = Fight<BattleOverUI.BattleTrialResultWindow>(Top<EducationUI.BattleTeamChooseWindow>());

        Assert.NotNull(result);
        Assert.Equal(1, game.Server.Received("Trial", "end"));
        Assert.Equal(2, trial.TrialUserData.LayerId);
    }

    [Fact]
    public void RaidStageIsFoughtOnPowerFromTheRaidsListAndTakesAnAttempt()
    {
        using GuestLogin game = new GuestLogin(home: true);
        GiveCowboys(1, 2, 3);
        RaidDataHandler raids = DataHandler<RaidDataHandler>.Instance;
        Assert.Equal(3, raids.GetCacheData(1).Count);

        // The raids' list: the first raid's stages, the easy one's duel.
        new RaidWindow().Show();
        Run(5);
        Tap(((RaidUI.RaidChapterCellNode)Top<RaidWindow>().contentPane.GetChild("chapterList").asCom.GetChildAt(0)).bgBtn);
        var stages = Top<RaidStageWindow>();
        var easy = (RaidUI.RaidStageCellNode)stages.contentPane.GetChild("stageList").asCom.GetChildAt(0);
        Tap(easy.duelBtn);
        var result = Fight<BattleOverUI.BattleRaidResultWindow>(Top<EducationUI.BattleTeamChooseWindow>());

        Assert.NotNull(result);
        Assert.Equal(1, game.Server.Received("Raid", "end"));
        Assert.Equal(2, raids.GetCacheData(1).Count);
    }

    [Fact]
    public void ChampionRivalIsFoughtInABattleAndTheResultShows()
    {
        using GuestLogin game = new GuestLogin(home: true);
        int rival = game.UserId;
        game.Register();
        GiveCowboys(1, 2, 3, 4, 5);

        var board = new ChampionMainWindow(true);
        board.Show();
        Run(30);
        Tap(board.contentPane.GetChild("battleBtn"));
        Run(30);
        var rivals = Top<ChampionRivalWindow>();
        var cell = (ChampionBoardUI.ChampionRivalCellNode)rivals.contentPane.GetChild("list").asCom.GetChildAt(0);
        Tap(cell.fightingBtn);
        Run(30);
        var team = Top<EducationUI.BattleTeamChooseWindow>();
        Assert.True(team.contentPane.GetChild("duleBtn").touchable);
        var result = Fight<BattleOverUI.BattleResultWindow>(team);

        Assert.NotNull(result);
        Assert.Equal(1, game.Server.Received("CupRank", "battleEnd"));

        // The rival, at its next login, finds the fight in its defense log.
        game.LogIn(rival);
        new ChampionDefenseLogWindow().Show();
        Run(30);
        Assert.Equal(1, Top<ChampionDefenseLogWindow>().contentPane.GetChild("list").asCom.numChildren);
    }

    [Fact]
    public void LeagueMemberIsFoughtAndAWonFightCountsItBeaten()
    {
        using GuestLogin game = new GuestLogin(home: true);
        game.Register();
        GiveCowboysOf(5, 30, 1, 2, 3, 4, 5);

        var league = new LeagueMainWindow(true);
        league.Show();
        Run(30);
        var cell = ((GComponent)league.contentPane).GetChildren().Length > 0 ? FindRival(league.contentPane) : null;
        Assert.NotNull(cell);
        // League 1, the lowest: the top players stand in the up rows, under the up bar's rewards.
        var node = ((LeagueUI.LeagueMainNode)league.contentPane).leagueNode;
        Assert.Same(cell, FindRival(node.upList));
        Assert.NotEqual(0, node.upTopBarNode.rewardNode.list.numItems);
        Tap(cell.battleButton);
        Run(30);
        var team = Top<EducationUI.BattleTeamChooseWindow>();
        var result = Fight<BattleOverUI.BattleResultWindow>(team);

        Assert.NotNull(result);
        Assert.Equal(1, game.Server.Received("League", "battleEnd"));
        Assert.Equal("leagueWin", ((BattleOverUI.BattleResultNode)result.contentPane).battleResult.selectedPage);

        // The league again: the beaten rival is not offered a second time.
        result.Dispose();
        league.Dispose();
        league = new LeagueMainWindow(true);
        league.Show();
        Run(30);
        Assert.Null(FindRival(league.contentPane));
    }

    [Fact]
    public void BattleEndsCountsAndBeatenRivalsAreKeptWhateverWasStoredBefore()
    {
        using GuestLogin game = new GuestLogin(home: true);
        BattleDataHandler battles = DataHandler<BattleDataHandler>.Instance;

        // As a battle end's changeObject brings the battle module (LeagueDataHandler.WebBattleEndHandler):
        // the first league rival beaten, with no first-win list stored yet, is no longer offered its reward.
        Dictionary<string, object> Enemy(int userId)
        {
            return new Dictionary<string, object> { ["league"] = new Dictionary<string, object> { ["firstWinRewardFromUserId"] = new List<object> { userId } } };
        }
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { ["battle"] = new Dictionary<string, object> { ["battleEnemy"] = Enemy(100101) } });
        Assert.True(battles.checkLeagueFirstWinRewardFromUserId(100101));

        // The first count, with no counts stored yet, and a second rival in the same update.
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { ["battle"] = new Dictionary<string, object>
        {
            ["battleCount"] = new Dictionary<string, object> { ["cupRank"] = new Dictionary<string, object> { ["count"] = 1 } },
            ["battleEnemy"] = Enemy(100102),
        } });
        Assert.True(battles.checkLeagueFirstWinRewardFromUserId(100102));

        // A mode counted for the first time before one counted already: both counts are taken.
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { ["battle"] = new Dictionary<string, object> { ["battleCount"] = new Dictionary<string, object>
        {
            ["league"] = new Dictionary<string, object> { ["count"] = 1 },
            ["cupRank"] = new Dictionary<string, object> { ["count"] = 2 },
        } } });
        battles.ReloadBattleCount();
        Assert.Equal(1, battles.battleLeagueCount);
        Assert.Equal(2, battles.battleCanRankCount);
    }

    [Fact]
    public void LostGuidedFightsLookupHandsTheWeakestCowboyToThePromoteWindow()
    {
        using GuestLogin game = new GuestLogin();
        // Cowboy 1 of grade 2 at level 3, cowboy 2 of grade 1 at level 1.
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "foreman", new Dictionary<string, object> { { "main", new Dictionary<string, object>
        {
            { "1", new Dictionary<string, object> { { "id", 1 }, { "configId", 1 }, { "grade", 2 }, { "level", 3 }, { "tier", 0 } } },
            { "2", new Dictionary<string, object> { { "id", 2 }, { "configId", 2 }, { "grade", 1 }, { "level", 1 }, { "tier", 0 } } },
        } } } } });
        BattleDataHandler battles = DataHandler<BattleDataHandler>.Instance;

        // The id that PopupManager's UpgradeCowboys opens the promote window on.
        battles.HandlerNeedUpgradeForeman(new List<int> { 1, 2 });
        Assert.Equal(2, battles.battleLowestPowerForemanId);
        battles.HandlerNeedUpgradeForeman(new List<int> { 1 });
        Assert.Equal(1, battles.battleLowestPowerForemanId);
    }

    [Fact]
    public void ForgeGuidesPowerUpStepEndsWhenTheForgeIsNotOnTop()
    {
        using GuestLogin game = new GuestLogin(home: true);
        GiveCowboys(1);
        // The forge's opener on top in its place.
        new EducationUI.BattlePrepareEquipWindow(DataHandler<ForemanDataHandler>.Instance.GetCacheData(1), null).Show();
        Shown<EducationUI.BattlePrepareEquipWindow>();
        // The step as its guide runs it, on the guide layer that the guide's start makes.
        GlobalController.Instance.CreateGuideLayerNode();
        GuideStep step = GuideObjectFactory.NewGuideStep(new GuideStepConfig { Id = 1, InstanceName = "ForgeClickPowerUpBtnStep" }, new GuideConfig { Id = 1 });
        step.Start();
        step.UpdateStatus();
        step.UpdateStatus();
        Assert.Equal(GuideStepStatus.None, step.Status);
        GlobalController.Instance.RemoveGuideLayerNode();
    }

    [Fact]
    public void ShortTeamsAreRefusedInSoloModesAndAskedAboutInStageModes()
    {
        using GuestLogin game = new GuestLogin(home: true);
        game.Register();
        GiveCowboys(1, 2);

        // A stage of three with two cowboys: the alert asks, and its OK starts the battle.
        var team = new EducationUI.BattleTeamChooseWindow(BattleModeType.PVE, 0, 1);
        team.Show();
        Run(5);
        Tap(team.contentPane.GetChild("duleBtn"));
        var alert = Top<CommonUI.SimpleAlertWindow>();
        Assert.NotNull(alert);
        Tap(alert.ConfirmButton);
        Run(60);
        Assert.NotNull(Top<Battle.BattleWindow>());
        Top<Battle.BattleWindow>().Dispose();
        team.Dispose();

        // A cup fight of five with two: the alert only tells, and nothing is asked of the server.
        new ChampionRivalWindow().Show();
        Run(30);
        var cell = (ChampionBoardUI.ChampionRivalCellNode)Top<ChampionRivalWindow>().contentPane.GetChild("list").asCom.GetChildAt(0);
        Tap(cell.fightingBtn);
        Run(30);
        Tap(Top<EducationUI.BattleTeamChooseWindow>().contentPane.GetChild("duleBtn"));
        alert = Top<CommonUI.SimpleAlertWindow>();
        Assert.NotNull(alert);
        Tap(alert.ConfirmButton);
        Run(30);
        Assert.Null(Top<Battle.BattleWindow>());
        Assert.Equal(0, game.Server.Received("CupRank", "battleBegin"));
    }

    [Fact]
    public void LostFightsLeaveTheStageAndTheLayerWhereTheyWere()
    {
        using GuestLogin game = new GuestLogin(home: true);
        GiveCowboys(1, 2, 3);

        // The player never shoots: the stage's cowboys win.
        var team = new EducationUI.BattleTeamChooseWindow(BattleModeType.PVE, 0, 1);
        team.Show();
        Run(5);
        var result = Fight<BattleOverUI.BattlePVEResultWindow>(team, false);
        Assert.Equal("lose", ((BattleOverUI.BattlePVEResultNode)result.contentPane).status.selectedPage);
        Assert.Equal(1, DataHandler<PveDataHandler>.Instance.PveUserData.StageId);
        result.Dispose();

        // A layer whose enemies outweigh the team is lost on power.
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "trial", new Dictionary<string, object> { { "layerId", 4 } } } });
        new TrialLevelInfoWindow().Show();
        Run(5);
        Tap(Top<TrialLevelInfoWindow>().contentPane.GetChild("okBtn"));
        Assert.NotNull(Fight<BattleOverUI.BattleTrialResultWindow>(Top<EducationUI.BattleTeamChooseWindow>()));
        Assert.Equal(4, DataHandler<TrialDataHandler>.Instance.TrialUserData.LayerId);
    }

    [Fact]
    public void RaidWithNoAttemptsLeftIsRefusedUntilAttemptsAreBought()
    {
        using GuestLogin game = new GuestLogin(home: true);
        GiveCowboys(1, 2, 3);
        RaidDataHandler raids = DataHandler<RaidDataHandler>.Instance;
        var stages = new RaidStageWindow(raids.GetCacheConfig(1));
        stages.Show();
        Run(5);
        var easy = (RaidUI.RaidStageCellNode)stages.contentPane.GetChild("stageList").asCom.GetChildAt(0);
        for (int i = 0; i < 3; i++)
        {
            Tap(easy.duelBtn);
            Fight<BattleOverUI.BattleRaidResultWindow>(Top<EducationUI.BattleTeamChooseWindow>()).Dispose();
        }
        Assert.Equal(0, raids.GetCacheData(1).Count);
        Tap(easy.duelBtn);
        Assert.Null(Top<EducationUI.BattleTeamChooseWindow>());

        // More attempts than the dollars pay for: the shortfall is shown and nothing is bought.
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "resource", new Dictionary<string, object> { { "main", new Dictionary<string, object> { { "2", new Dictionary<string, object> { { "id", 2 }, { "count", 5 } } } } } } } });
        Tap(stages.contentPane.GetChild("refreshNode").asCom.GetChild("addBtn"));
        Tap(Top<PurchaseRaidTimesWindow>().contentPane.GetChild("buyBtn"));
        Assert.NotNull(Top<ShortResourceAlertWindow>());
        Assert.Equal(0, game.Server.Received("Raid", "buyRefresh"));
        Top<ShortResourceAlertWindow>().Dispose();
        Top<PurchaseRaidTimesWindow>().Dispose();

        // With the dollars: one attempt bought, and the duel opens the team window.
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "resource", new Dictionary<string, object> { { "main", new Dictionary<string, object> { { "2", new Dictionary<string, object> { { "id", 2 }, { "count", 50 } } } } } } } });
        Tap(stages.contentPane.GetChild("refreshNode").asCom.GetChild("addBtn"));
        Tap(Top<PurchaseRaidTimesWindow>().contentPane.GetChild("buyBtn"));
        RunUntil(() => raids.GetCacheData(1).Count > 0, 30);
        Assert.Equal(1, raids.GetCacheData(1).Count);
        Top<PurchaseRaidTimesWindow>().Dispose();
        Tap(easy.duelBtn);
        Assert.NotNull(Top<EducationUI.BattleTeamChooseWindow>());
    }

    [Fact]
    public void RaidStageAboveThePlayersLevelOpensOnceTheLevelIsReachedWhileTheStagesShow()
    {
        using GuestLogin game = new GuestLogin(home: true);
        GiveCowboys(1, 2, 3);
        var stages = new RaidStageWindow(DataHandler<RaidDataHandler>.Instance.GetCacheConfig(1));
        stages.Show();
        Run(5);
        GComponent list = stages.contentPane.GetChild("stageList").asCom;
        var normal = (RaidUI.RaidStageCellNode)list.GetChildAt(1);
        Assert.False(normal.duelBtn.touchable);
        Assert.Equal("LV.3", normal.duelBtn.title);

        // Level 3 reached (as an answer's changeObject brings it); the easy stage's fight then draws the list again.
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "user", new Dictionary<string, object> { { "level", 3 } } } });
        Tap(((RaidUI.RaidStageCellNode)list.GetChildAt(0)).duelBtn);
        Fight<BattleOverUI.BattleRaidResultWindow>(Top<EducationUI.BattleTeamChooseWindow>()).Dispose();
        Assert.True(normal.duelBtn.touchable);
        Assert.NotEqual("LV.3", normal.duelBtn.title);
    }

    private static LeagueUI.LeagueBattleCellNode FindRival(GComponent root)
    {
        foreach (GObject child in root.GetChildren())
        {
            if (child is LeagueUI.LeagueBattleCellNode cell && cell.status.selectedPage == "showBattle")
            {
                return cell;
            }
            if (child is GComponent inner && FindRival(inner) is LeagueUI.LeagueBattleCellNode found)
            {
                return found;
            }
        }
        return null;
    }
}

/// <summary>
/// A lost fight's advice: the first cell of the result's power-up list, food for the team, takes
/// the player home through the transition window, where the cowboys' upgrade opens.
/// </summary>
[Collection("EngineHost")]
public class BattlesPowerUpTests
{
    [Fact]
    public void LostFightsFoodAdviceTakesThePlayerHomeToUpgradeTheCowboys()
    {
        using GuestLogin game = new GuestLogin(home: true);
        Dictionary<string, object> main = new Dictionary<string, object>();
        for (int i = 1; i <= 3; i++)
        {
            main[i.ToString()] = new Dictionary<string, object> { { "id", i }, { "configId", i }, { "grade", 1 }, { "level", 1 }, { "tier", 0 } };
        }
        ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "foreman", new Dictionary<string, object> { { "main", main } } } });

        // The player never shoots: the stage's cowboys win.
        var team = new EducationUI.BattleTeamChooseWindow(BattleModeType.PVE, 0, 1);
        team.Show();
        Run(5);
        Tap(team.contentPane.GetChild("duleBtn"));
        RunUntil(() => GRoot.inst.GetChildren().OfType<BattleOverUI.BattlePVEResultWindow>().Any(), 20000);
        var result = GRoot.inst.GetChildren().OfType<BattleOverUI.BattlePVEResultWindow>().Last();
        var node = (BattleOverUI.BattlePVEResultNode)result.contentPane;
        Assert.Equal("lose", node.status.selectedPage);

        RunUntil(() => node.powerUpList.numChildren > 0, 600);
        var food = (BattleOverUI.PowerUpNode)node.powerUpList.GetChildAt(0);
        Assert.Equal("food", food.status.selectedPage);
        Tap(food, 0);
        TransitionWindow home = GRoot.inst.GetChildren().OfType<TransitionWindow>().LastOrDefault();
        Assert.NotNull(home);
        Assert.False(food.touchable);
        // The tests register the home scene alone, so the transition goes no further here.
        home.Dispose();
        CloseWindows();
    }
}

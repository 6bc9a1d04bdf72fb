using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using Xunit;
using static GuestLogin;

/// <summary>
/// The battle tab as a new player reaches it: its button waits for its own guide (31), which the
/// level's unlock starts once the windows are closed; and a champion board's tutorial fight, whose
/// rival is the cup fights' own whatever battle came before.
/// </summary>
[Collection("EngineHost")]
public class BattleTabTests
{
    private static T Top<T>() where T : Window
    {
        RunUntil(() => GRoot.inst.GetChildren().OfType<T>().Any(), 300);
        return GRoot.inst.GetChildren().OfType<T>().LastOrDefault();
    }

    [Fact]
    public void BattleTabShowsOnceItsGuideHasRunFromTheLevelsUnlock()
    {
        HomeTests.WithNewPlayer(() =>
        {
            EducationUI.EducationNode home = EducationUI.EducationNode.educationNode;
            GuideDataHandler guides = DataHandler<GuideDataHandler>.Instance;
            Assert.False(home.battleTabBtn.visible);

            // The level's answer opens the battle tab while the challenges are open; their close
            // starts the tab's guide, which its unlock animation needs saved.
            Tap(home.entryComboxBox.controlBtn, 60);
            Tap(home.entryComboxBox.entryListNode.list.GetChildAt(1), 60);
            ModuleManager.Instance.SetObjects(new Dictionary<string, object> { { "unlockSystem", new Dictionary<string, object> { { "battleTab", true } } } });
            Tap(Top<ChallengeWindow>().contentPane.GetChild("closeButton"), 60);
            RunUntil(() => home.battleTabBtn.visible, 600);
            Assert.True(guides.GetGuideComplete(31));

            // The player taps the tab; as the animation ends it stays, the foreman points at the
            // saloon, whose tap ends the guide.
            Tap(home.battleTabBtn, 60);
            RunUntil(() => home.mantoTabBtn.visible, 600);
            Assert.True(home.battleTabBtn.visible);
            Assert.Equal("battle", home.page.selectedPage);
            for (int i = 0; i < 2; i++)
            {
                RunUntil(() => guides.IsGuiding && GlobalController.Instance.HadGuideLayer() && GlobalController.Instance.GuideLayer.touchGuideNode.visible, 300);
                Tap(GlobalController.Instance.GuideLayer.touchGuideNode, 60);
            }
            Tap(home.groundNode.battePrepareGroundNode.barBuildingBtn, 60);
            Assert.False(guides.IsGuiding);
            Assert.True(home.battleTabBtn.visible);
        });
    }

    [Fact]
    public void ChampionTutorialFightAfterLeagueFightsMeetsTheFirstCupRival()
    {
        // A rival, then the player, whose login counted three league fights and whose last
        // battle was the league's.
        using (GuestLogin game = new GuestLogin())
        {
            game.Register();
            try
            {
                DataHandler<BattleDataHandler>.Instance.battleLeagueCount = 3;
                DataHandler<BattleDataHandler>.Instance.battleModeType = BattleModeType.League;

                new ChampionRivalWindow().Show();
                Run(30);
                Tap(((ChampionBoardUI.ChampionRivalCellNode)Top<ChampionRivalWindow>().contentPane.GetChild("list").asCom.GetChildAt(0)).fightingBtn, 60);
                RunUntil(() => game.Server.Received("CupRank", "getEnemyLastBattleInfo") > 0 && Top<EducationUI.BattleTeamChooseWindow>() != null, 300);

                // The first cup fight's rival: the first local team (level 3), not the league count's.
                List<object> rivals = DataHandler<BattleDataHandler>.Instance.MatchData.dictionaryValue("battleTeam").listValue("foreman");
                Assert.All(rivals, r => Assert.Equal(3, r.toDictionary().intValue("level")));
            }
            finally
            {
                foreach (Window window in GRoot.inst.GetChildren().OfType<Window>().ToArray())
                {
                    window.Dispose();
                }
            }
        }
    }
}

/*
 * Tracks a battle's rounds. preloadData sets the maximum round count from the team sizes, update
 * adds elapsed time to delay, and IsLastRound reports whether either side is wiped out.
 */
using UnityEngine;

namespace Battle
{
    public class BattleRoundData
    {
        public BattleData battleData;

        public int max;
        public float delay;
        public int current;

        public BattleRoundData()
        {

        }

        /// <summary>
        /// Counts the current round as still remaining; with max 3 and current 1, remain is 3.
        /// </summary>
        public int remain
        {
            get { return max + 1 - current; }
        }

        public void preloadData(BattleData battleData)
        {
            this.battleData = battleData;

            HeroTeamData heroTeamData = this.battleData.heroTeamData;
            // PVE allows self plus enemy minus one rounds, so 3 and 4 heroes give 6; other modes
            // take the smaller team, giving 3.
            if (this.battleData.battleInput.battleModeType == BattleModeType.PVE)
            {
                max = heroTeamData.selfTeamData.Count + heroTeamData.enemyTeamData.Count - 1;
            }
            else
            {
                max = Mathf.Min(heroTeamData.selfTeamData.Count, heroTeamData.enemyTeamData.Count);
            }
        }

        public void update(float dt)
        {
            delay += dt;
        }

        public void cleanup()
        {
            battleData = null;
        }

        public bool IsLastRound()
        {
            var selfHeros = battleData.heroTeamData.GetHeroTeamData(true);
            var enemyHeros = battleData.heroTeamData.GetHeroTeamData(false);
            var selfIsDie = battleData.heroTeamData.getAllDeath(selfHeros);
            var enemyIsDie = battleData.heroTeamData.getAllDeath(enemyHeros);
            var hadDistinguishWinOrLoss = selfIsDie || enemyIsDie;
            return hadDistinguishWinOrLoss;
        }
    }
}

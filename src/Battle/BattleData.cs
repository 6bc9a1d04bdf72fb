/*
 * Central per-battle state shared by the battle's parts. preloadConfig takes the input and output
 * from BattleDataHandler and copies the replay state. It then preloads the basic data, the hero
 * teams and the round data, in that order. update passes elapsed time on to the round data, and
 * stop cleans up the round data and drops the node, input and output references.
 */
namespace Battle
{
    public class BattleData
    {
        public BattleNode battleNode;
        public BattleBasicData basicData;
        public ReplayState replayState;
        public BattleRoundData roundData { get; private set; }


        public BattleInput battleInput { get; private set; }
        public BattleOutput battleOutput { get; private set; }

        public HeroTeamData heroTeamData { get; private set; }

        public BattleData()
        {
            basicData = new BattleBasicData();
            heroTeamData = new HeroTeamData();
            roundData = new BattleRoundData();
            buffInstanceId = 0;            
        }

        /// <summary>
        /// Maps the replay state to how a side's heroes act in the prepare round. ReplayOnly gives
        /// Replay for both sides. RecordAndReplay and any other state give RandomIntense for the
        /// own side, and RandomFixed or Random respectively for the opponent.
        /// </summary>
        public HeroSmartType getPrepareRoundType(bool isSelf)
        {
            //ReplayState是不可变的全局状态，所以不需要用ReplayMethodState缓存HeroSmartType来避免频繁调用
            HeroSmartType type = HeroSmartType.None;
            if (replayState == ReplayState.ReplayOnly)
            {
                type = HeroSmartType.Replay;
            }
            else if (replayState == ReplayState.RecordAndReplay)
            {                
                type = isSelf ? HeroSmartType.RandomIntense : HeroSmartType.RandomFixed;
            }
            else
            {
                type = isSelf ? HeroSmartType.RandomIntense : HeroSmartType.Random;
            }

            return type;
        }

        public int buffInstanceId;

        // 在文件首行预载入所需要的配置数据
        public void preloadConfig()
        {
            battleInput = DataHandler<BattleDataHandler>.Instance.battleInput;
            battleOutput = DataHandler<BattleDataHandler>.Instance.battleOutput;
            replayState = battleInput.ReplayState;

            basicData.preloadConfig(battleInput);
            heroTeamData.preloadConfig(this);
            // Runs last because it reads battleInput's mode and heroTeamData's team lists to size
            // the round count.
            roundData.preloadData(this);
        }

        public virtual void update(float dt)
        {
            roundData.update(dt);
        }

        public virtual void stop()
        {
            roundData.cleanup();
            battleNode = null;
            battleInput = null;
            battleOutput = null;
        }
    }
}

/*
 * Round-by-round battle rule run as a status state machine: setting status runs that status's
 * entry action once, and progressUpdate moves a timed status on when the summed dt reaches the
 * delay its entry action set. A round flows Prepare → PrepareOver → Start → Progress, waits in
 * Progress until roundOver reports a result, then StopPrepare → Stop → Over. Over either ends the
 * battle after the last round or loops back to Prepare. The two hero indices choose which team
 * member each side fields and advance when that side is defeated.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// 车轮战回合战斗规则
    /// </summary>
    public class KofRoundRule : Rule
    {
        public KofRoundRule(Dictionary<string, object> parameters) : base(parameters)
        { }

        /// <summary>
        /// Setting the round also writes it to battleData.roundData.current, which keeps the shared
        /// round data in step with this rule.
        /// </summary>
        private int currentRound
        {
            get
            {
                return _currentRound;
            }
            set
            {
                _currentRound = value;
                battleData.roundData.current = _currentRound;
            }
        }
        /// <summary>
        /// Assigning the current value does nothing, so each entry action runs once per transition;
        /// Progress has no entry action and is set from inside startRoundAction.
        /// </summary>
        private RoundRuleStatus status
        {
            get
            {
                return _status;
            }
            set
            {
                if (_status == value)
                {
                    return;
                }
                _status = value;
                if (_status == RoundRuleStatus.Prepare)
                {
                    prepareRoundAction();
                }
                else if (_status == RoundRuleStatus.PrepareOver)
                {
                    prepareOverRoundAction();
                }
                else if (_status == RoundRuleStatus.Start)
                {
                    startRoundAction();
                }
                else if (_status == RoundRuleStatus.Progress)
                {
                }
                else if (_status == RoundRuleStatus.StopPrepare)
                {
                    stopPrepareRoundAction();
                }
                else if (_status == RoundRuleStatus.Stop)
                {
                    stopRoundAction();
                }
                else if (_status == RoundRuleStatus.Over)
                {
                    overRoundAction();
                }
            }
        }

        #region control
        public override void start()
        {
            base.start();
        }
        public override void stop()
        {
            base.stop();
        }
        #endregion
        #region update
        /// <summary>
        /// Outcome of the last roundOver; stopPrepareRoundAction reads it to choose which animation
        /// to play.
        /// </summary>
        BattleResultStatus _resultStatus;
        int _selfHeroIndex;
        int _enemyHeroIndex;
        int _currentRound;
        RoundRuleStatus _status;
        /// <summary>
        /// _currentDelay sums dt toward _delay, the length in seconds of the current timed status;
        /// each entry action resets both.
        /// </summary>
        float _currentDelay = 0;
        float _delay = 0;
        int _maxRound;

        /// <summary>
        /// The round, the indices and unitMgr are set up before Prepare because Prepare's action
        /// shows round 1 and reads the enemy list at _enemyHeroIndex.
        /// </summary>
        public override void startGame()
        {
            base.startGame();
            currentRound = 1;
            _selfHeroIndex = currentRound;
            _enemyHeroIndex = currentRound;
            var heroTeamData = battleData.heroTeamData;
            _maxRound = battleData.roundData.max;
            unitMgr.startGame();
            status = RoundRuleStatus.Prepare;
        }
        /// <summary>
        /// Only Prepare, PrepareOver, StopPrepare and Stop advance on time. Start moves on inside
        /// its own action, and Progress ends only through roundOver. PrepareOver and Stop set the
        /// delay to 0, so each lasts one frame; for example, Stop is entered on one frame and Over
        /// on the next.
        /// </summary>
        public override void progressUpdate(float dt)
        {
            base.progressUpdate(dt);

            if (_status == RoundRuleStatus.Prepare)
            {
                _currentDelay += dt;
                if (_currentDelay >= _delay)
                {
                    status = RoundRuleStatus.PrepareOver;
                }
            }
            else if (_status == RoundRuleStatus.PrepareOver)
            {
                _currentDelay += dt;
                if (_currentDelay >= _delay)
                {
                    status = RoundRuleStatus.Start;
                }
            }
            else if (_status == RoundRuleStatus.Start)
            {
            }
            else if (_status == RoundRuleStatus.Progress)
            {
            }
            else if (_status == RoundRuleStatus.StopPrepare)
            {
                _currentDelay += dt;
                if (_currentDelay >= _delay)
                {
                    status = RoundRuleStatus.Stop;
                }
            }
            else if (_status == RoundRuleStatus.Stop)
            {
                _currentDelay += dt;
                if (_currentDelay >= _delay)
                {
                    status = RoundRuleStatus.Over;
                }
            }
            else if (_status == RoundRuleStatus.Over)
            {
            }

        }
        /// <summary>
        /// Checks whether the upcoming enemy is a boss; when _enemyHeroIndex is past the list's
        /// Count, enemyBoss stays false. The animation's returned length becomes the Prepare delay.
        /// </summary>
        private void prepareRoundAction()
        {
            var enemyList = battleData.heroTeamData.GetHeroTeamData(false);
            bool enemyBoss = false;
            if (_enemyHeroIndex <= enemyList.Count)
            {
                var enemyData = enemyList[_enemyHeroIndex - 1];
                enemyBoss = enemyData.isBoss;
            }
            _delay = battleNode.StartRoundAnimation(currentRound, _selfHeroIndex, _enemyHeroIndex, enemyBoss);
            _currentDelay = 0f;
        }
        private void prepareOverRoundAction()
        {
            _currentDelay = 0f;
            _delay = 0f;
        }
        private void startRoundAction()
        {
            battleNode.startRound(currentRound);
            status = RoundRuleStatus.Progress;
        }
        /// <summary>
        /// Plays the defeated side's lose animation for its current member (the enemy on Win, self
        /// on Lose), otherwise the draw animation; the duration becomes the StopPrepare delay.
        /// </summary>
        private void stopPrepareRoundAction()
        {
            battleNode.stopPrepareRound();
            var self = unitMgr.selfHero;
            var enemy = unitMgr.enemyHero;
            bool isLastRound = battleData.roundData.IsLastRound();
            float duration = 0f;
            if (_resultStatus == BattleResultStatus.Win)
            {
                duration = enemy.PlayKofLoseAnimation(isLastRound, _enemyHeroIndex);
            }
            else if (_resultStatus == BattleResultStatus.Lose)
            {
                duration = self.PlayKofLoseAnimation(isLastRound, _selfHeroIndex);
            }
            else
            {
                duration = battleNode.StopRoundDrawAnimation();
            }
            _delay = duration;
            _currentDelay = 0f;
        }
        /// <summary>
        /// Advances the round after the node stops it, clamped at _maxRound; with _maxRound 3,
        /// finishing round 3 leaves currentRound at 3 rather than 4.
        /// </summary>
        private void stopRoundAction()
        {
            _currentDelay = 0f;
            _delay = 0f;
            battleNode.stopRound(currentRound);
            currentRound++;
            if(currentRound > _maxRound)
            {
                currentRound = _maxRound;
            }
        }
        /// <summary>
        /// On the last round, victory means every enemy team member is dead; otherwise re-entering
        /// Prepare starts the next round.
        /// </summary>
        private void overRoundAction()
        {
            bool isLastRound = battleData.roundData.IsLastRound();
            if (isLastRound)
            {
                var enemyList = battleData.heroTeamData.GetHeroTeamData(false);
                bool victory = battleData.heroTeamData.getAllDeath(enemyList);
                battleData.battleOutput.victory = victory;
                battleNode.stopByRound();
            }
            else
            {
                status = RoundRuleStatus.Prepare;
            }
        }

        /// <summary>
        /// 回合结束/击杀
        /// </summary>
        /// <param name="time">是回合时间结束，true时间结束，false其他</param>
        public override void roundOver(bool time)
        {
            // Only a round in Progress can end, so a second call while the round is already
            // stopping logs a warning and changes nothing.
            if (_status != RoundRuleStatus.Progress)
            {
                Debug.LogWarning("kof status " + _status);
                return;
            }
            _resultStatus = BattleResultStatus.None;
            var self = unitMgr.selfHero;
            var enemy = unitMgr.enemyHero;
            // Death status is checked before health, and self health before enemy health, so two
            // heroes both at health ≤ 0 but neither marked dead count as a loss. Health ≤ 0 also
            // marks that hero dead.
            if (enemy.instanceData.status == HeroStatus.Death)
            {
                _resultStatus = BattleResultStatus.Win;
                // The defeated side's index advances only while it is not ahead of the round; in
                // round 1 an enemy kill moves it from 1 to 2, so round 2 looks up the second
                // enemy.
                if (_enemyHeroIndex <= currentRound)
                {
                    _enemyHeroIndex++;
                }
            }
            else if (self.instanceData.status == HeroStatus.Death)
            {
                _resultStatus = BattleResultStatus.Lose;
                if (_selfHeroIndex <= currentRound)
                {
                    _selfHeroIndex++;
                }
            }
            else if (self.instanceData.health <= 0)
            {
                self.instanceData.status = HeroStatus.Death;
                _resultStatus = BattleResultStatus.Lose;
                if (_selfHeroIndex <= currentRound)
                {
                    _selfHeroIndex++;
                }
            }
            else if (enemy.instanceData.health <= 0)
            {
                enemy.instanceData.status = HeroStatus.Death;
                _resultStatus = BattleResultStatus.Win;
                if (_enemyHeroIndex <= currentRound)
                {
                    _enemyHeroIndex++;
                }
            }
            else
            {
            }

            // When both heroes are alive with health above 0, the status stays Progress.
            if (_resultStatus != BattleResultStatus.None)
            {
                status = RoundRuleStatus.StopPrepare;
            }
        }
        #endregion
    }
}

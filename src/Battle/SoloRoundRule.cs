/*
 * Runs a battle as a fixed number of solo rounds, driven by a status state machine that
 * progressUpdate advances. Each round passes Prepare, PrepareOver, Start, Progress, StopPrepare,
 * Stop and Over; the status setter runs the matching action only when the value changes, and timed
 * phases move on once _currentDelay reaches the _delay set by that phase's action. roundOver
 * decides a round's result from hero deaths or, on a timer-driven call, as a draw, and appends it
 * to _results. After the last round the results are tallied into battleData.battleOutput and
 * battleNode.stopByRound is called.
 */
using FairyGUI;
using System.Collections.Generic;
using UnityEngine;

namespace Battle {
    public class SoloRoundRule:Rule {
        private int _currentRound;
        private int _selfHeroIndex;
        private int _enemyHeroIndex;

        /// <summary>
        /// One entry per finished round in round order; stopPrepareRoundAction reads entry
        /// currentRound - 1, which relies on roundOver adding exactly one result per round.
        /// </summary>
        private List<BattleResultStatus> _results;

        /// <summary>
        /// Round timer; its onUpdateCall is hooked to roundOver in start and unhooked in stop.
        /// </summary>
        private DelayObject _delayObj;
        /// <summary>
        /// Toggled by roundTime; the timer and its label only advance in Progress while this is
        /// true.
        /// </summary>
        private bool _delayStart;

        private GTextField _timeLabel;

        /// <summary>
        /// _currentDelay counts seconds spent in the current timed phase; _delay is that phase's
        /// length, taken from the animation call that began it.
        /// </summary>
        private float _currentDelay;
        private float _delay;

        private int _maxRound;

        private int currentRound {
            get {
                return _currentRound;
            }

            set {
                _currentRound = value;
                battleData.roundData.current = _currentRound;
            }
        }

        private RoundRuleStatus _status;
        private RoundRuleStatus status {
            get {
                return _status;
            }

            set {
                // Assigning the current status again does nothing, so a phase action never reruns
                // for the same status.
                if(_status == value) {
                    return;
                }
                _status = value;
                if(_status == RoundRuleStatus.Prepare) {
                    prepareRoundAction();
                }else if(_status == RoundRuleStatus.PrepareOver) {
                    prepareOverRoundAction();
                }else if(_status == RoundRuleStatus.Start) {
                    // startRoundAction sets status to Progress from inside this setter, so Start
                    // lasts no longer than this call.
                    startRoundAction();
                }else if(_status == RoundRuleStatus.Progress) {

                }else if(_status == RoundRuleStatus.StopPrepare) {
                    stopPrepareRoundAction();
                }else if(_status == RoundRuleStatus.Stop) {
                    stopRoundAction();
                }else if(_status == RoundRuleStatus.Over) {
                    overRoundAction();
                }
            }
        }

        public SoloRoundRule(Dictionary<string, object> parameters) : base(parameters) {
            _results = new List<BattleResultStatus>();
            _delayObj = new DelayObject();
        }

        public override void start() {
            base.start();
            _timeLabel = battleNode.timeLabel;
            _delayObj.delay = battleData.basicData.time;
            _delayObj.onUpdateCall += roundOver;

        }

        public override void stop() {
            _timeLabel = null;
            _delayObj.onUpdateCall -= roundOver;
            base.stop();
        }
        public override void startGame() {
            base.startGame();
            // Rounds count from 1; _maxRound is read once here, and unitMgr.startGame runs before
            // the first Prepare action.
            currentRound = 1;
            _maxRound = battleData.roundData.max;
            unitMgr.startGame();
            status = RoundRuleStatus.Prepare;
        }

        public override void progressUpdate(float dt) {
            base.progressUpdate(dt);
            if (_status == RoundRuleStatus.Prepare) {
                _currentDelay += dt;
                // Prepare waits out the round-start animation length; PrepareOver has _delay 0, so
                // the next update moves it to Start whatever dt is, e.g. 0 + 0.016 >= 0.
                if (_currentDelay >= _delay) {
                    status = RoundRuleStatus.PrepareOver;
                }
            } else if (_status == RoundRuleStatus.PrepareOver) {
                _currentDelay += dt;
                if (_currentDelay >= _delay) {
                    status = RoundRuleStatus.Start;
                }
            } else if (_status == RoundRuleStatus.Start) {

            } else if (_status == RoundRuleStatus.Progress) {
                if (_delayStart) {
                    _delayObj.update(dt);
                    // Remaining time is clamped at 0, e.g. delay 60 with currentDelay 61.2 shows
                    // 0.
                    float delay = Mathf.Max(_delayObj.delay - _delayObj.currentDelay, 0);
                    _timeLabel.text = getRemainTime(delay);
                }
            } else if (_status == RoundRuleStatus.StopPrepare) {
                _currentDelay += dt;
                if (_currentDelay >= _delay) {
                    status = RoundRuleStatus.Stop;
                }
            } else if (_status == RoundRuleStatus.Stop) {
                _currentDelay += dt;
                if (_currentDelay >= _delay) {
                    status = RoundRuleStatus.Over;
                }
            } else if (_status == RoundRuleStatus.Over) {

            }
        }

        private void prepareRoundAction() {
            // Both heroes used for round n are the ones at index n.
            _selfHeroIndex = currentRound;
            _enemyHeroIndex = currentRound;
            _delay = battleNode.StartRoundAnimation(currentRound, _selfHeroIndex, _enemyHeroIndex, false);
            _delayObj.currentDelay = 0;
            _currentDelay = 0;
        }

        private void prepareOverRoundAction() {
            _currentDelay = 0;
            _delay = 0;
        }

        private void startRoundAction() {
            battleNode.startRound(currentRound);
            status = RoundRuleStatus.Progress;
        }

        private void stopPrepareRoundAction() {
            battleNode.stopPrepareRound();
            // A win or loss plays the loser's lose animation and adds a badge for the winner; any
            // other result plays the draw animation. The returned length becomes the StopPrepare
            // wait.
            BattleResultStatus res = _results[currentRound - 1];
            Hero self = unitMgr.selfHero;
            Hero enemy = unitMgr.enemyHero;
            float delay = 0f;
            if (res == BattleResultStatus.Win) {
                battleNode.AddSelfBadgeCount();
                delay = enemy.PlaySoloLoseAnimation(currentRound);
            } else if (res == BattleResultStatus.Lose) {
                battleNode.AddEnemyBadgeCount();
                delay = self.PlaySoloLoseAnimation(currentRound);
            } else {
                delay = battleNode.StopRoundDrawAnimation();
            }
            _delay = delay;
            _currentDelay = 0;
        }

        private void stopRoundAction() {
            _currentDelay = 0;
            _delay = 0;
            battleNode.stopRound(currentRound);
            // Incremented before Over is checked, so after round 3 of 3 currentRound becomes 4 and
            // overRoundAction ends the battle.
            currentRound++;
        }

        private void overRoundAction() {
            bool complate = currentRound > _maxRound;
            if (complate) {
                overRoundResults();
                battleNode.stopByRound();
                _results.Clear();
            } else {
                // Otherwise loops back to Prepare for the next round.
                status = RoundRuleStatus.Prepare;
            }
        }

        public override void roundTime() {
            base.roundTime();
            // Each call flips the timer on or off, and switching on restarts it from 0. The label
            // shows only while on, and its text is refreshed either way.
            _delayStart = !_delayStart;
            if (_delayStart) {
                _delayObj.currentDelay = 0;
            }
            _timeLabel.visible = _delayStart;
            float delay = Mathf.Max(_delayObj.delay - _delayObj.currentDelay, 0);
            _timeLabel.text = getRemainTime(delay);
        }

        void roundOver() {
            roundOver(true);
        }

        public override void roundOver(bool time) {
            // Results are only accepted during Progress; once a result moves the status to
            // StopPrepare, later calls for the same round are logged and ignored.
            if(_status != RoundRuleStatus.Progress) {
                Debug.LogWarning("solo status " + _status);
                return;
            }
            BattleResultStatus res = BattleResultStatus.None;
            Hero self = unitMgr.selfHero;
            Hero enemy = unitMgr.enemyHero;
            // Checks run in order: an already dead enemy wins the round before self's death is
            // checked; zero or negative health is turned into Death, self first; with both alive,
            // only a timer-driven call (time true) yields a draw.
            if (enemy.instanceData.status == HeroStatus.Death) {
                res = BattleResultStatus.Win;
            } else if (self.instanceData.status == HeroStatus.Death) {
                res = BattleResultStatus.Lose;
            } else if (self.instanceData.health <= 0) {
                self.instanceData.status = HeroStatus.Death;
                res = BattleResultStatus.Lose;
            } else if (enemy.instanceData.health <= 0) {
                enemy.instanceData.status = HeroStatus.Death;
                res = BattleResultStatus.Win;
            } else if (time) {
                res = BattleResultStatus.Draw;
            }

            // With no result (both alive and time false) the round keeps going.
            if(res != BattleResultStatus.None) {
                _results.Add(res);
                status = RoundRuleStatus.StopPrepare;
            }
            
        }

        private string getRemainTime(float delay) {
            // Whole seconds with rounding, e.g. 4.6 gives "5".
            return delay.ToString("0");
        }

        private void overRoundResults() {
            int self = 0;
            int enemy = 0;

            List<int> results = battleData.battleOutput.results;
            results.Clear();
            foreach(BattleResultStatus re in _results) {
                if(re == BattleResultStatus.Win) {
                    self++;
                    // Each round is stored as ObjectConvert.toInt of its status, and any result
                    // other than Win or Lose is stored as Draw.
                    results.Add(ObjectConvert.toInt(BattleResultStatus.Win, 0));
                }else if(re == BattleResultStatus.Lose) {
                    enemy++;
                    results.Add(ObjectConvert.toInt(BattleResultStatus.Lose, 0));
                } else {
                    results.Add(ObjectConvert.toInt(BattleResultStatus.Draw, 0));
                }
            }

            // Victory needs strictly more round wins than losses; draws count for neither side, so
            // Win, Draw, Draw is a victory but Win, Lose, Draw is not.
            if (self > enemy) {
                battleData.battleOutput.victory = true;
            } else{
                battleData.battleOutput.victory = false;
            }
        }
    }
}

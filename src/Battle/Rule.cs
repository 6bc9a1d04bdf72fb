/*
 * Base battle rule that the specialised rules derive from. Its hooks dispatch on BattleStatus,
 * once per status change through updateBattleStatus and once per frame through update. The
 * notification center, rule manager, battle data and unit manager are read through battleNode on
 * every access, so they need battleNode assigned and cannot be used after stop clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLib.NotificationCenter;


namespace Battle
{
    /// <summary>
    /// 战斗规则
    /// </summary>
    public class Rule
    {
        public Rule(Dictionary<string, object> parameters)
        {
            _config = parameters;
        }

        #region control
        protected Dictionary<string, object> _config;
        public string name;
        public bool paused;

        public NotificationCenter noticeCenter
        {
            get
            {
                return battleNode.noticeCenter;
            }
        }
        public RuleManager ruleMgr
        {
            get
            {
                return battleNode.ruleMgr;
            }
        }
        public BattleData battleData
        {
            get
            {
                return battleNode.battleData;
            }
        }
        public UnitManager unitMgr
        {
            get
            {
                return battleNode.unitMgr;
            }
        }
        /// <summary>
        /// Assigned from outside after construction; every accessor property above reads through
        /// it.
        /// </summary>
        public BattleNode battleNode;

        public virtual void updateBattleStatus(BattleStatus status)
        {
            if (status == BattleStatus.Start)
            {
                startGame();
            }
            else if (status == BattleStatus.Progress)
            {
                progressGame();
            }
            else if(status == BattleStatus.Stop)
            {
                stopGame();
            }
            else if (status == BattleStatus.Over)
            {
                overGame();
            }
        }
        /// <summary>
        /// Paused rules skip every per-frame hook. The status is read from battleNode on each call,
        /// so a status change takes effect on the next call.
        /// </summary>
        public virtual void update(float dt)
        {
            if (paused)
            {
                return;
            }
            var status = battleNode.status;
            if (status == BattleStatus.Start)
            {
                startUpdate(dt);
            }
            else if (status == BattleStatus.Progress)
            {
                progressUpdate(dt);
            }
            else if (status == BattleStatus.Stop)
            {
                stopUpdate(dt);
            }
            else if (status == BattleStatus.Over)
            {
                overUpdate(dt);
            }
        }

        /// <summary>
        /// Unregisters from both notification centers before clearing battleNode, because
        /// noticeCenter reads through it. Setting paused makes any later update return before it
        /// touches the null battleNode.
        /// </summary>
        public virtual void stop()
        {
            noticeCenter.RemoveRegister(this);
            NotificationCenter.Default.RemoveRegister(this);
            battleNode = null;
            paused = true;
        }
        #endregion
        #region update
        public virtual void start() { }

        public virtual void startGame() { }
        public virtual void progressGame() { }
        public virtual void stopGame() { }
        public virtual void overGame() { }

        public virtual void startUpdate(float dt) { }
        public virtual void progressUpdate(float dt) { }
        public virtual void stopUpdate(float dt) { }
        public virtual void overUpdate(float dt) { }

        public virtual void roundTime()
        {
        }
        public virtual void startRound(int round)
        { }
        /// <summary>
        /// 回合结束/击杀
        /// </summary>
        /// <param name="time">是回合时间结束，true时间结束，false其他</param>
        public virtual void roundOver(bool time)
        {
        }
        #endregion
        public virtual void changeReplayState()
        { }
    }
}

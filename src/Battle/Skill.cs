/*
 * A base for battle skills whose lifecycle runs in a fixed order. initialize reads the parameter
 * dictionary, then startWithUnit binds the owning unit, and stop sets the stopped flag and
 * releases that unit. The convenience properties such as noticeCenter and unitMgr all read through
 * unit, so they only work between startWithUnit and stop. The base isDone returns true, so a plain
 * skill counts as finished at once. Almost every other virtual is an empty hook that a subclass
 * overrides only for the events it cares about.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;

// 战斗系统技能基类
namespace Battle
{
    /// <summary>
    /// 主要目的将一些效果与游戏数值分离，生产的技能可由策划自由组装，无需程序参与。(工厂模式)
    /// </summary>
    public class Skill : NSObject
    {
        #region define

        /// <summary>
        /// initialize gives every skill this tag, and it keeps it until other code assigns a real
        /// one.
        /// </summary>
        public static string InvalidTag = "InvalidTag";
        public static int UnknownId = 1000000;
        #endregion

        #region var

        /// <summary>
        /// initialize sets this from the runtime type name, so every instance of the same subclass
        /// shares one name and one nameHashCode.
        /// </summary>
        public string name;

        /// <summary>
        /// 方便做字典的key存在
        /// </summary>
        public int nameHashCode;

        /// <summary>
        /// 技能持有者
        /// </summary>
        public Unit unit;

        /// <summary>
        /// 标识
        /// </summary>
        public string tag;

        /// <summary>
        /// 暂停
        /// </summary>
        public bool paused;

        /// <summary>
        /// 打断
        /// </summary>
        public bool stopped;

        /// <summary>
        /// 开始
        /// </summary>
        public bool started;

        /// <summary>
        /// 执行顺序
        /// </summary>
        public int order;

        /// <summary>
        /// 技能类型：好，中立，坏
        /// </summary>
        public string buffType;

        /// <summary>
        /// All four buff properties compare buffType exactly and case-sensitively. If buffType
        /// holds none of "buff", "deBuff" or "normal", every one of them is false.
        /// </summary>
        public bool isGoodBuff
        {
            get
            {
                return this.buffType == "buff";
            }
        }

        public bool isDeBuff
        {
            get
            {
                return this.buffType == "deBuff";
            }
        }

        public bool isNormal
        {
            get
            {
                return this.buffType == "normal";
            }
        }

        /// <summary>
        /// This is true for either "buff" or "deBuff" and false for "normal".
        /// </summary>
        public bool isBuff
        {
            get
            {
                return isGoodBuff || isDeBuff;
            }
        }
        
        //存储技能信息
        public SkillConfigObject skillInfo;
        public SkillState state;
        /// <summary>
        /// initialize sets canRemove to true, so a skill can be removed unless a subclass clears it
        /// afterwards.
        /// </summary>
        public bool canRemove;

        /// <summary>
        /// This is read from the "isBoss" parameter and defaults to false. The one-argument
        /// getAnimationBossName uses it to decide whether to prefix animation names.
        /// </summary>
        protected bool isBoss;
        #endregion

        public Skill()
        {
        }

        /// <summary>
        /// This and the four properties below it dereference unit. Reading any of them before
        /// startWithUnit, or after stop, fails with a null reference.
        /// </summary>
        public NotificationCenter noticeCenter
        {
            get
            {
                return unit.noticeCenter;
            }
        }

        public UnitManager unitMgr
        {
            get
            {
                return unit.unitMgr;
            }
        }

        public RuleManager ruleMgr
        {
            get
            {
                return unit.ruleMgr;
            }
        }

        public BattleData battleData
        {
            get
            {
                return unit.battleData;
            }
        }

        public BattleNode battleNode
        {
            get
            {
                return unit.battleNode;
            }
        }

        /// <summary>
        /// This must run before startWithUnit, because it sets unit back to null. It also resets
        /// tag, paused and stopped before it reads the parameters.
        /// </summary>
        public virtual void initialize(Dictionary<string, object> parameters)
        {
            unit = null;
            tag = InvalidTag;

            paused = false;
            stopped = false;

            // 类型名字
            name = GetType().Name;
            nameHashCode = name.GetHashCode();

            // The "skillType" parameter decides what the buff properties report.
            buffType = DictionaryConvert.stringValue(parameters, "skillType", null);

            isBoss = DictionaryConvert.boolValue(parameters, "isBoss", false);

            canRemove = true;
        }

        ~Skill()
        {
            skillInfo = null;
        }

        /*** overrides ***/

        //实体绑定后执行(此方法用于初始化类内属性)
        public virtual void startWithUnit(Unit unit)
        {
            // A subclass that overrides this should call the base version, or unit and started
            // will stay unset.
            this.unit = unit;

            started = true;
        }

        public virtual void stop()
        {
            // After this the forwarding properties can no longer be used, because unit is null.
            stopped = true;

            unit = null;
        }

        public virtual void pause()
        {
            paused = true;
        }

        public virtual void resume()
        {
            paused = false;
        }

        //返回技能是否执行完成(用于`Duration`属性==0的技能)
        public virtual bool isDone()
        {
            // Returning true means a skill with no duration finishes immediately. SkillInterval
            // replaces this with a check on elapsed time.
            return true;
        }

        public virtual void update(float dt)
        {

        }

        //打断技能(用户移除其他技能的`Duration`属性==0的技能)
        public virtual bool interrupt(string skillName)
        {
            // By default any interruption is accepted.
            return true;
        }

        //自杀实现，如果不支持则返`False`
        public virtual bool checkCanSuicide()
        {
            // The base class always allows suicide. A subclass returns false when it does not
            // support it.
            return true;
        }

        //获取攻击类型技能的参数
        public virtual void getSkillInfo(Unit unit)
        {
            // The base version ignores the unit argument and only clears skillInfo.
            skillInfo = null;
        }

        //获取boss动画模式的名称
        public virtual string getAnimationBossName(string aniName)
        {
            // This forwards to the two-argument overload, using the isBoss value that initialize
            // stored.
            return getAnimationBossName(aniName, isBoss);
        }

        public virtual string getAnimationBossName(string aniName, bool isBoss)
        {
            if (isBoss)
            {
                // For example, "attack" with isBoss true becomes "boss_attack". With isBoss false
                // the name is returned unchanged.
                return string.Format("boss_{0}", aniName);
            }
            else
            {
                return aniName;
            }
        }

        //攻击函数
        public virtual void shoot(bool byRecord, int damage, int level)
        {
        }

        //游戏战斗开始
        public virtual void startGame()
        {
        }

        /// <summary>
        /// This and the round, protocol, replay, animation and statistics hooks below are empty in
        /// the base class. A skill that does not override one simply does nothing for that event.
        /// </summary>
        public virtual void prepareRound()
        {
        }

        //每一局开始时候调用
        public virtual void startRound(int round)
        {
        }

        //每一局最后调用
        public virtual void stopRound()
        {
        }

        //临战前调用
        public virtual void aheadStopRound(int round)
        {
        }

        /// <summary>
        /// The base writes nothing into the protocol object or the replay lists, and reads nothing
        /// back from them.
        /// </summary>
        public virtual void writeProtocol(ProtocolObject protocolObj)
        {
        }

        public virtual void writeBytes(ExtendList<HeroReplayObject> writeObjects)
        {
        }

        public virtual void readBytes(ExtendList<HeroReplayObject> readObjects, ReplayState state)
        {
        }

        public virtual void addMixAnimation(UnitMixAnimationObject obj)
        {
        }

        public virtual void removeMixAnimation(UnitMixAnimationObject obj)
        {
        }

        public virtual void removeAllMixAnimation()
        {
        }

        public virtual void unitUnderAttack(UnitUnderAttackObject obj)
        {
        }

        #region 动画模块 

        public virtual void completeAnimation()
        {

        }

        #endregion

        #region 属性模块
        //更新属性模块改变状态时进行相应处理
        public virtual void updatePropertyByState(bool update)
        {
        }

        #endregion

        #region 道具模块

        public virtual void stopEquipmentSkill(int propId)
        {
        }

        #endregion

        #region 技能模块

        public virtual void stopHeroSkill(int heroSkillId)
        {
        }

        #endregion

        #region 统计模块

        //统计出子弹数量
        public virtual void statShootCount(bool byEnemy)
        {
        }

        //统计伤害值
        public virtual void statDamageCount(bool byEnemy)
        {
        }

        #endregion


        #region 设置
        public virtual void hurtEffect(bool isMaxDamageLevel, int damage)
        {
        }

        public virtual void enemyHurtEffect(bool isMaxDamageLevel)
        {
        }

        public virtual void damageLeech(int damage)
        {
        }

        public virtual void updateAIState()
        {
        }

        public virtual void completeFillBullet()
        {
        }

        public virtual void resetFillBullet()
        {
        }

        public virtual void CheckPause()
        {
        }
        #endregion

        public virtual void RestorePause()
        {

        }

        public virtual void LastRoundRestoreSkill()
        { }

        public virtual void SkillNormalOver(string tag)
        { }
    }
}

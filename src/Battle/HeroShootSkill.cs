/*
 * Plays one hero shot as a small state machine: startWithUnit enters Prepare, and update moves
 * Prepare to Stay and Stay to Over as each phase's delay elapses; entering Over marks the skill
 * done. Damage is applied when the hero's spine state raises shootDamageEvent, which goes to the
 * damage object, which calls back triggerDamage. Subclasses pick the damage object class and
 * config, and clear _ignoreShoot to pause regular shooting for the skill's life; stop undoes every
 * subscription.
 */
using System.Collections.Generic;
using Spine;


namespace Battle
{
    public class HeroShootSkill : SkillInterval
    {
        protected int _damage = 0;

        protected int _level = 0;

        protected bool _normalOver = false;

        protected float _currentSkillDelay = 0;

        protected float _skillDelay = 0;

        protected Hero _hero;

        /// <summary>
        /// When false, startWithUnit pauses the hero's shooting and stop resumes it; initialize
        /// sets true, and subclasses clear it after calling base.initialize.
        /// </summary>
        protected bool _ignoreShoot = false;

        private bool _isCrit = false;

        protected HeroShootSkillStatus _skillStatus = HeroShootSkillStatus.None;

        protected DamageObject _damageObject;

        public HeroShootSkill() : base()
        {

        }

        protected HeroShootSkillStatus skillStatus
        {
            get
            {
                return _skillStatus;
            }

            set
            {
                // Setting the same status is ignored, so phase actions run only on a real change;
                // each change restarts the phase timer.
                if (_skillStatus == value)
                {
                    return;
                }
                _skillStatus = value;
                _currentSkillDelay = 0;
                // Zeroing the delay makes a phase whose action sets none end on the next update,
                // as Stay does, since its action is empty.
                _skillDelay = 0;
                if (_skillStatus == HeroShootSkillStatus.Prepare)
                {
                    playPrepareAction();
                }
                else if (_skillStatus == HeroShootSkillStatus.Stay)
                {
                    playStayAction();
                }
                else if (_skillStatus == HeroShootSkillStatus.Over)
                {
                    playOverAction();
                }
            }
        }

        protected virtual string damageObjectClass => SkillClass.SingleDamageObject;

        protected virtual Dictionary<string, object> damageObjectConfig => null;

        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            _damage = parameters.intValue("damage");
            _level = parameters.intValue("level");
            _isCrit = parameters.boolValue("isCrit");
            _normalOver = false;
            _ignoreShoot = true;
            // Fetched by class name so subclasses can swap it; triggerDamage is subscribed here
            // and unsubscribed in stop.
            _damageObject = SingletonData<DataUtils>.Instance.getObject<DamageObject>(damageObjectClass);
            _damageObject.triggerShootDamge += triggerDamage;
        }

        public override void startWithUnit(Unit unit)
        {
            base.startWithUnit(unit);
            _hero = this.unit as Hero;
            // Subscribed before entering Prepare, so events from the attack animation reach
            // stateComplete.
            _hero.sa.state.Event += stateComplete;
            _damageObject.damageType = DamageType.None;
            _damageObject.damage = _damage;
            _damageObject.level = _level;
            // Config comes from the virtual damageObjectConfig, which may read _hero, so this must
            // follow the line that sets it.
            _damageObject.initialize(damageObjectConfig);
            if (!_ignoreShoot)
            {
                _hero.pauseShoot();
            }
            skillStatus = HeroShootSkillStatus.Prepare;
        }

        public override void update(float dt)
        {
            base.update(dt);
            if (_skillStatus == HeroShootSkillStatus.Prepare)
            {
                updatePrepare(dt);
            }
            else if (_skillStatus == HeroShootSkillStatus.Stay)
            {
                updateStay(dt);
            }
            else if (_skillStatus == HeroShootSkillStatus.Over)
            {
                updateOver(dt);
            }
        }

        public override void stop()
        {
            if (!_ignoreShoot)
            {
                _hero.resumeShoot();
            }
            _damageObject.triggerShootDamge -= triggerDamage;
            _damageObject = null;
            if (_hero.sa != null)
            {
                _hero.sa.state.Event -= stateComplete;
            }
            _hero = null;
            base.stop();
        }

        public override bool isDone()
        {
            return _normalOver;
        }

         public virtual void playPrepareAction()
        {
            // A dead hero plays nothing and _skillDelay stays 0, so Prepare ends on the next
            // update.
            if (_hero.instanceData.isDeath)
            {
                return;
            }
            string anime = _isCrit ? "CritAttack" : "NormalAttack";
            // The value setTrack returns becomes the Prepare duration.
            _skillDelay = _hero.setTrack(anime, true);
            if (!_hero.instanceData.checkOptionStatus(HeroOptionStatus.NoShootEffect))
            {
                // 播放炮口特效
                _hero.createShootEffect();
            }
        }

        public virtual void playStayAction()
        {
            
        }

        public virtual void playOverAction()
        {
            _normalOver = true;
        }

        public virtual void updatePrepare(float dt)
        {
            _currentSkillDelay += dt;
             // Example: a 0.5 delay at 0.016 per frame moves to Stay after 32 updates.
             if (_currentSkillDelay >= _skillDelay)
            {
                skillStatus = HeroShootSkillStatus.Stay;
            }
        }

        public virtual void updateStay(float dt)
        {
            _currentSkillDelay += dt;
             if (_currentSkillDelay >= _skillDelay)
            {
                skillStatus = HeroShootSkillStatus.Over;
            }
        }

        public virtual void updateOver(float dt)
        {
            
        }

        public virtual void stateComplete(TrackEntry trackEntry, Event e)
        {
            string name = e.ToString();
            // Only shootDamageEvent, matched by the event's string form, is forwarded; other
            // events are ignored.
            if (name == "shootDamageEvent")
            {
                _damageObject.stateComplete(trackEntry, e);
            }
        }

        public virtual void disposeShootDamge(int damage, int level, bool hadHurtEffect = true)
        {
            _damageObject.disposeShootDamge(damage, level, hadHurtEffect);
        }

        private void triggerDamage(int damage, int level, bool hadHurtEffect = true)
        {
            // Counts one hit dealt for this hero and one received for the enemy before applying
            // damage.
            _hero.skillManager.statDamageCount(false);
            _hero.enemyHero.skillManager.statDamageCount(true);
            // 伤骰子
            bool isMaxDamageLevel = _hero.instanceData.isMaxDamageLevel(level);
            _hero.enemyHero.hurtByEnemy(damage, isMaxDamageLevel, BattleDamageType.Normal, hadHurtEffect);
        }
    }
}

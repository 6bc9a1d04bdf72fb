/*
 * Drives a hero automatically during a round. Each update advances three schedules read from
 * foremanConfig: a hero skill and a weapon skill by accumulated delay, and an armor skill by
 * health ratio. For AI enemies or trustee heroes, each update also ticks a delay object that fires
 * regular shots. Each schedule is a list walked by an index: when its threshold is met the trigger
 * flag latches, the skill is requested once, and that schedule pauses until SkillNormalOver,
 * called with the finished skill's tag, advances the index and clears the flag. startRound must
 * run before update reads the lists.
 */
using System.Collections.Generic;

namespace Battle
{
    public class HeroAI : SkillInterval
    {
        /// <summary>
        /// Gate for update. resetUpdateByReplayState sets it true only for AI enemies or real
        /// players, and updatePropertyByState(false) clears it.
        /// </summary>
        private bool _isUpdate = false;

        /// <summary>
        /// Timer whose update callback, autoShoot, fires regular shots; the delay is reassigned
        /// after each shot.
        /// </summary>
        private DelayObject _shootDelayObject;

        /// <summary>
        /// Per-round lists from foremanConfig. The hero and weapon lists hold delays compared
        /// against accumulated dt; the armor list holds health ratios.
        /// </summary>
        private List<object> _heroSkillAIs;

        private List<object> _weaponSkillAIs;

        private List<object> _armorSkillAIs;

        private int _heroSkillIndex = 0;

        private float _heroSkillCurDelay = 0f;

        private float _heroSkillDelay = 0f;

        private bool _triggerHeroSkill = false;

        /// <summary>
        /// Set when triggerRandomHeroSkill succeeds; the next autoShoot call consumes it and skips
        /// that shot.
        /// </summary>
        private bool _useHeroSkill = false;

        private int _weaponSkillIndex = 0;

        private float _weaponSkillCurDelay = 0f;

        private float _weaponSkillDelay = 0f;

        private bool _triggerWeaponSkill = false;

        private int _armorSkillIndex = 0;

        /// <summary>
        /// Ratio of current to max health at or below which the armor skill triggers; for example,
        /// 0.3 triggers at 300 of 1000 health.
        /// </summary>
        private float _armorSkillHPRate = 0f;

        private bool _triggerArmorSkill = false;

        private Hero _hero;

        public HeroAI() : base()
        {

        }

        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            _shootDelayObject = new DelayObject();
        }

        public override void startWithUnit(Unit unit)
        {
            base.startWithUnit(unit);
            _hero = this.unit as Hero;
            // Combine adds autoShoot to any callbacks already on the timer; stop removes the same
            // target and method with Delegate.Remove.
            _shootDelayObject.onUpdateCall = (DelayObjectUpdate)System.Delegate.Combine(_shootDelayObject.onUpdateCall, new DelayObjectUpdate(autoShoot));
        }

        public override void update(float dt)
        {
            base.update(dt);
            if (!_isUpdate)
            {
                return;
            }
            if (!battleNode.inRound)
            {
                return;
            }
            // 自动触发英雄技能
            autoHeroSkillUpdate(dt);
            // 自动触发道具
            autoWeaponSkillUpdate(dt);
            // 自动触发护甲
            autoArmorSkillUpdate(dt);
            autoShootUpdate(dt);
        }

        public override void stop()
        {
            _shootDelayObject.onUpdateCall = (DelayObjectUpdate)System.Delegate.Remove(_shootDelayObject.onUpdateCall, new DelayObjectUpdate(autoShoot));
            base.stop();
        }

        public override void startGame()
        {
            base.startGame();
        }

        public override void prepareRound()
        {
            base.prepareRound();
            // AI enemies wait shootTime and other heroes shootCooldown before the first shot of
            // the round.
            _shootDelayObject.delay = _hero.isAIEnemy ? _hero.data.shootTime : _hero.data.shootCooldown;
            resetUpdateByReplayState();
        }



        public override void startRound(int round)
        {
            base.startRound(round);
            // Without instance parameters all three schedules keep their values from before.
            if (_hero == null || _hero.instanceData == null || _hero.instanceData.parameters == null)
            {
                return;
            }
            var foremanConfig = _hero.instanceData.parameters.dictionaryValue<string, object>("foremanConfig");
            // 英雄技能
            _heroSkillAIs = foremanConfig.listValue<string, object>("heroSkillAI");
            _heroSkillCurDelay = 0f;
            _heroSkillIndex = 0;
            _triggerHeroSkill = false;
            // With an empty list the delay keeps its earlier value, but update returns before
            // reading it.
            if (!_heroSkillAIs.isEmpty())
            {
                _heroSkillDelay = _heroSkillAIs.floatValue(_heroSkillIndex);
            }

            // 道具技能
            _weaponSkillAIs = foremanConfig.listValue<string, object>("weaponSkillAI");
            _weaponSkillCurDelay = 0f;
            _weaponSkillIndex = 0;
            _triggerWeaponSkill = false;
            if (!_weaponSkillAIs.isEmpty())
            {
                _weaponSkillDelay = _weaponSkillAIs.floatValue(_weaponSkillIndex);
            }
             // 护甲技能
            _armorSkillAIs = foremanConfig.listValue<string, object>("armorSkillAI");
            _armorSkillIndex = 0;
            _triggerArmorSkill = false;
            if (!_armorSkillAIs.isEmpty())
            {
                _armorSkillHPRate = _armorSkillAIs.floatValue(_armorSkillIndex);
            }
        }

        public override bool isDone()
        {
            return false;
        }

        private void autoShoot()
        {
            // A hero skill fired since the last shot consumes this shot: the flag is cleared and
            // the delay is not reassigned here.
            if (_useHeroSkill)
            {
                _useHeroSkill = false;
                return;
            }
            if (_hero.data != null)
            {
                _shootDelayObject.delay =  _hero.isAIEnemy ? _hero.data.shootTime : _hero.data.shootCooldown;
                _hero.shoot(false, 1);
            }
        }

        private void autoShootUpdate(float dt)
        {
            // A hero that is neither an AI enemy nor trusteed never shoots from this timer.
            if (_hero.isAIEnemy || _hero.isTrustee)
            {
                _shootDelayObject.update(dt);
            }
        }

        private void autoWeaponSkillUpdate(float dt)
        {
            if (_weaponSkillAIs.isEmpty())
            {
                return;
            }
            if (_triggerWeaponSkill)
            {
                return;
            }
            if (_weaponSkillIndex >= _weaponSkillAIs.Count)
            {
                return;
            }
            // Example: with a list of 3 then 5, the first trigger comes after 3 of accumulated dt;
            // after SkillNormalOver the counter restarts and the next trigger needs 5 more.
            _weaponSkillCurDelay += dt;
            if (_weaponSkillCurDelay >= _weaponSkillDelay)
            {
                _triggerWeaponSkill = true;
            }
            autoWeaponSkill();
        }


        private void autoArmorSkillUpdate(float dt)
        {
            if (_armorSkillAIs.isEmpty())
            {
                return;
            }
            if (_triggerArmorSkill)
            {
                return;
            }
            if (_armorSkillIndex >= _armorSkillAIs.Count)
            {
                return;
            }
            float curHP = _hero.instanceData.health;
            float maxHP = _hero.instanceData.maxHealth;
            float percentHP = curHP / maxHP;
            // Example: 250 of 1000 health gives 0.25, which triggers at a rate of 0.3.
            if (percentHP <= _armorSkillHPRate)
            {
                _triggerArmorSkill = true;
            }
            autoArmorSkill();
        }

        private void autoWeaponSkill()
        {
            if (!_triggerWeaponSkill)
            {
                return;
            }
            _hero.triggerWeaponEquipmentSkill();
        }

        private void autoArmorSkill()
        {
            if (!_triggerArmorSkill)
            {
                return;
            }
            _hero.triggerArmorEquipmentSkill();
        }

        private void autoHeroSkillUpdate(float dt)
        {
            if (_heroSkillAIs.isEmpty())
            {
                return;
            }
            if (_heroSkillIndex >= _heroSkillAIs.Count)
            {
                return;
            }
            if (_triggerHeroSkill)
            {
                return;
            }
            _heroSkillCurDelay += dt;
            // Once the delay is reached the flag follows canUseSkill, so the check repeats each
            // frame until the skill can be used.
            if (_heroSkillCurDelay >= _heroSkillDelay)
            {
                //  检测是否能释放英雄技能
                _triggerHeroSkill = _hero.instanceData.heroSkillManger.canUseSkill;
            }
            autoHeroSkill();
        }

        private void autoHeroSkill()
        {
            if (!_triggerHeroSkill)
            {
                return;
            }
            // Records whether a skill actually fired, so only a real cast makes autoShoot skip a
            // shot.
            _useHeroSkill = _hero.triggerRandomHeroSkill();
        }

        public override void updatePropertyByState(bool update)
        {
            base.updatePropertyByState(update);
            // true restores the gate from the hero's current role; false stops all automation.
            if (update)
            {
                resetUpdateByReplayState();
            }
            else
            {
                _isUpdate = false;
            }
        }

        public override void updateAIState()
        {
            resetUpdateByReplayState();
        }

        private void resetUpdateByReplayState()
        {
            _isUpdate = _hero.isAIEnemy || _hero.isRealMan;
        }

        /// <summary>
        /// Crit tags advance the weapon schedule, Cure advances the armor schedule, and any other
        /// tag advances the hero-skill schedule. Past the end of a list the index stays out of
        /// range, so that schedule's update returns early from then on.
        /// </summary>
        public override void SkillNormalOver(string tag)
        {
            if (tag == Lowercase.AllCrit || tag == Lowercase.PartCrit)
            {
                _weaponSkillIndex++;
                _triggerWeaponSkill = false;
                _weaponSkillCurDelay = 0f;
                if (!_weaponSkillAIs.isEmpty() && _weaponSkillIndex < _weaponSkillAIs.Count)
                {
                    _weaponSkillDelay = _weaponSkillAIs.floatValue(_weaponSkillIndex);
                }
            }
            else if (tag == Lowercase.Cure)
            {
                // The armor schedule has no timer to reset; only the next ratio is loaded.
                _armorSkillIndex++;
                _triggerArmorSkill = false;
                if (!_armorSkillAIs.isEmpty() && _armorSkillIndex < _armorSkillAIs.Count)
                {
                    _armorSkillHPRate = _armorSkillAIs.floatValue(_armorSkillIndex);
                }
            }
            else
            {
                _heroSkillIndex++;
                _triggerHeroSkill = false;
                _heroSkillCurDelay = 0f;
                if (!_heroSkillAIs.isEmpty() && _heroSkillIndex < _heroSkillAIs.Count)
                {
                    _heroSkillDelay = _heroSkillAIs.floatValue(_heroSkillIndex);
                }
            }
        }
    }
}

/*
 * Equipment skill that, while active, sets the hero's equipment damage rate from config, adds the
 * PartCrit option status and gives the last unused bullets a staggered crit effect. Its status
 * setter is a small state machine: Prepare plays a one-shot intro and creates two hidden effects,
 * update switches to Stay after 0.3 to show them, and Over removes the effects and drops the
 * bullet list. After each completed refill, the bullet list is rebuilt and the effect reassigned.
 * The swing node's hadPartCritEffect flag stays set for the skill's life.
 */
using FairyGUI;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public class PartCritEquipmentSkill : EquipmentSkill
    {
        private float _currentDelay = 0f;

        private float _delay = 0f;

        private SkeletonAnimation _effectSa1;

        private SkeletonAnimation _effectSa2;

        /// <summary>
        /// Drives the effect lifecycle; change it only through the status property so entry actions
        /// run.
        /// </summary>
        private PartCritEquipmentSkillStatus _status = PartCritEquipmentSkillStatus.None;

        /// <summary>
        /// Unused bullets taken from the swing node; rebuilt after each refill and dropped at Over.
        /// </summary>
        protected List<BulletNode> _bulletList;

        public PartCritEquipmentSkill() : base()
        {

        }

        private PartCritEquipmentSkillStatus status
        {
            get
            {
                return _status;
            }

            set
            {
                // Repeated statuses are ignored, so setting Over in both stopRound and stop runs
                // the cleanup only once.
                if (_status == value)
                {
                    return;
                }
                _status = value;
                _currentDelay = 0f;
                if (_status == PartCritEquipmentSkillStatus.Prepare)
                {
                    // Prepare lasts 0.3 of accumulated dt before update moves it to Stay.
                    _delay = 0.3f;
                    addEffectAnimation();
                }
                else if (_status == PartCritEquipmentSkillStatus.Stay)
                {
                    // Shows the effects that addEffectAnimation created hidden, buff2 with its
                    // loop flag set and ui2 with it cleared.
                    _effectSa1.graph.visible = true;
                    _effectSa1.setAnimation("buff2", true, 0, 0f);
                    _effectSa2.graph.visible = true;
                    _effectSa2.setAnimation("ui2", false, 0, 0f);
                }
                else if (_status == PartCritEquipmentSkillStatus.Over)
                {
                    removeEffectAnimation();
                    removeBulletEffectAnimation();
                }
            }
        }

        public override void startWithUnit(Unit unit)
        {
            base.startWithUnit(unit);
            _bulletList = new List<BulletNode>();
            // The list must be filled before addBulletEffectAnimation reads it.
            updateEffectBulletList();
            addBulletEffectAnimation();
            var hero = this.unit as Hero;
            // damageRate falls back to 0 when the config lacks it.
            hero.instanceData.setEquipmentSkillDamgeRate(_equipmentSkillData.Config.floatValue("damageRate", 0f));
            hero.instanceData.addOptionStatus(HeroOptionStatus.PartCrit);
            status = PartCritEquipmentSkillStatus.Prepare;
            // Set for the skill's life and cleared again in stop.
            _targetHero.swingNode.hadPartCritEffect.result = true;
        }

        public override void update(float dt)
        {
            base.update(dt);
            if (_status == PartCritEquipmentSkillStatus.Prepare)
            {
                _currentDelay += dt;
                // Strictly greater, so the switch happens on the first update after 0.3 is
                // exceeded.
                if (_currentDelay > _delay)
                {
                    status = PartCritEquipmentSkillStatus.Stay;
                }
            }
        }

        public override void stopRound()
        {
            status = PartCritEquipmentSkillStatus.Over;
            base.stopRound();
        }

        public override void stop()
        {
            var hero = _targetHero;
            hero.instanceData.resetEquipmentSkillDamgeRate();
            hero.instanceData.removeOptionStatus(HeroOptionStatus.PartCrit);
            status = PartCritEquipmentSkillStatus.Over;
            _targetHero.swingNode.hadPartCritEffect.result = false;
            base.stop();
        }

        private void addEffectAnimation()
        {
            var hero = _targetHero;
            // This intro animation removes itself after buff1 plays; only the two hidden effects
            // are kept in fields.
            var sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_buff_112", 2f, null);
            hero.heroAnimeNode.effectTopNode.AddChild(sa.graph);
            sa.graph.xy = hero.sa.getBonePosition(sa.graph, "root");
            sa.graph.scaleX = hero.scaleX;
            sa.runRemoveActionByAnimation("buff1");
            _effectSa1 = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_buff_112", 2f, null);
            _effectSa1.graph.visible = false;
            hero.heroAnimeNode.effectTopNode.AddChild(_effectSa1.graph);
            _effectSa1.graph.xy = hero.sa.getBonePosition(_effectSa1.graph, "root");
            _effectSa1.graph.scaleX = hero.scaleX;
            _effectSa2 = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_227", 2f, null);
            _effectSa2.graph.visible = false;
            // Inserted at child index 3 of the swing node and centered on its bgHigh area.
            hero.swingNode.AddChildAt(_effectSa2.graph, 3);
            _effectSa2.graph.xy = new Vector2(hero.swingNode.bgHigh.x + hero.swingNode.bgHigh.actualWidth / 2f, hero.swingNode.bgHigh.y + hero.swingNode.bgHigh.actualHeight / 2f);
        }

        private void removeEffectAnimation()
        {
            if (_effectSa1 != null)
            {
                _effectSa1.graph.removeFromParent(true);
                _effectSa1 = null;
            }
            if (_effectSa2 != null)
            {
                _effectSa2.graph.removeFromParent(true);
                _effectSa2 = null;
            }
        }

        public override void completeFillBullet()
        {
            base.completeFillBullet();
            updateEffectBulletList();
            foreach (var bulletNode in _bulletList)
            {
                // Setting every bullet to Over lets the next call reassign all of them, since it
                // only touches bullets in None or Over.
                bulletNode.partCritStatus = CritEffectBulletStatus.Over;
            }
            addBulletEffectAnimation();
        }

        protected virtual void addBulletEffectAnimation()
        {
            if (_bulletList == null || _bulletList.Count == 0)
            {
                return;
            }
            // Starts at the first of the last getRemainShootCount bullets; for example, 6 bullets
            // with 4 shots left gives index 2, so bullets 2 to 5 are marked.
            int index = Mathf.Max(_bulletList.Count - getRemainShootCount, 0);
            // Returns with no change when no shots remain.
            if (index >= _bulletList.Count)
            {
                return;
            }
            int count = 0;
            for (int i = index; i < _bulletList.Count; i++)
            {
                var bulletNode = _bulletList[i];
                // Only bullets with no running effect get a new delay, but count advances for
                // every bullet, so delays follow list position: 0, 0.2, 0.4 and so on from index.
                if (bulletNode.partCritStatus == CritEffectBulletStatus.None || bulletNode.partCritStatus == CritEffectBulletStatus.Over)
                {
                    bulletNode.partCritDelay = count * 0.2f;
                    bulletNode.partCritStatus = CritEffectBulletStatus.Delay;
                }
                count++;
            }
        }

        private void updateEffectBulletList()
        {
            if (_targetHero != null)
            {
                // Without a target hero, the list keeps its previous value.
                _bulletList = _targetHero.swingNode.getUnusedBulletList();
            }
        }

        private void removeBulletEffectAnimation()
        {
            if (_bulletList == null)
            {
                return;
            }
            // Bullets are reset only when the flag is false; it is still true when stopRound or
            // stop sets Over, since stop clears it only afterwards.
            if (!_targetHero.swingNode.hadPartCritEffect.result)
            {
                for (int i = 0; i < _bulletList.Count; i++)
                {
                    var bulletNode = _bulletList[i];
                    bulletNode.partCritStatus = CritEffectBulletStatus.Over;
                }
            }
            _bulletList.Clear();
            _bulletList = null;
        }
    }
}

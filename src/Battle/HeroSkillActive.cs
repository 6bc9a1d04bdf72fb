/*
 * Sets up a family of active hero skills, each a HeroSkillInterval subclass whose initialize lets
 * the base read the parameters first and then sets or clears bits in _skillState and _stayStatus;
 * the base class then acts on those bits. Eighteen of the classes do nothing beyond that flag
 * setup. Eight (Deer, Bear, Cat, Monkey, Kingkong, Dinosaur, Fox, Bat) also create a one-shot
 * Spine effect in addActiveEffect, add frame time in update, mark the stay finished in updateStay
 * once that time reaches the value setAnimation returned, and detach the effect in
 * removeActiveEffect. Doe attaches a looping effect instead and only detaches it on removal. In
 * the timed classes addActiveEffect must run before updateStay, because it resets the counter and
 * sets the limit that updateStay compares.
 */
using System.Collections.Generic;
using FairyGUI;
using Spine.Unity;
using UnityEngine;

namespace Battle
{
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class MinotaurActiveHeroSkill : HeroSkillInterval
    {
        /// <summary>
        /// Empty, like every constructor here: all setup happens in initialize, so a fresh instance
        /// holds only field defaults until that is called.
        /// </summary>
        public MinotaurActiveHeroSkill()
        {
            
        }

        /// <summary>
        /// This is one of the shooting-style skills, with the same pattern as Penguin, Dog, Beetle
        /// and Walrus. Only Minotaur adds RemoveAllDebuff.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            // Runs before any flag change, so the bits below are applied on top of whatever state
            // the base set up from parameters.
            base.initialize(parameters);
            
            // Each |= turns on one bit and leaves every other bit as it was. What a bit does is
            // decided by the code that reads _skillState, not here.
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.AnimeType;
            _skillState |= HeroSkillState.ShootEffect;
            _skillState |= HeroSkillState.RemoveAllDebuff;
            _skillState |= HeroSkillState.SkillDamageRate;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.ShootBulletEffect;
            // &= ~ clears only the NeedStopShoot bit and leaves the rest of _stayStatus untouched.
            // This is the reverse of the |= used elsewhere for this field.
            _stayStatus &= ~HeroSkillStayStatus.NeedStopShoot;
            // Set to false in each skill that also clears NeedStopShoot; the two are changed
            // together in all five such classes.
            _overToHold = false;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class DeerActiveHeroSkill : HeroSkillInterval
    {
        //当前光环持续时间
        private float _currentEffectDuration;
        /// <summary>
        /// Holds the value returned by setAnimation in addActiveEffect and is the limit updateStay
        /// compares against. It is 0 until addActiveEffect has run.
        /// </summary>
        private float _effectDuration;
        /// <summary>
        /// Non-null only between addActiveEffect and removeActiveEffect; removeActiveEffect uses
        /// the null check to know whether there is anything to detach.
        /// </summary>
        private SkeletonAnimation _effectSa;

        public DeerActiveHeroSkill()
        {
            
        }
    
        /// <summary>
        /// Unlike the flag-only skills, this class does not set SkillStatus and keeps
        /// NeedChangeBaseAttackSource untouched. It turns attack checking on and relies on its own
        /// timer to end the stay.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            // Sets NeedResumeHeroSkillEffect, the bit shared by all seven attack-counting classes
            // and by Elephant, Crab and Alpaca.
            _stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
            // Each attack-counting skill sets _checkAttack to true and picks its own _attackCount:
            // 1 here, compared with 3, 4, 5 or 6 in the others.
            _checkAttack = true;
            _attackCount = 1;
            // Zeroed on every initialize so a reused instance starts its count from nothing rather
            // than from a previous run.
            _curAttackCount = 0;
        }

        public override void update(float dt)
        {
            // The base update runs first. The timer then grows every frame, whether or not the
            // skill is in its stay phase.
            base.update(dt);
            
            // The timer is only meaningful because addActiveEffect resets it to 0, so it measures
            // time since the effect started and not since the skill was created.
            _currentEffectDuration += dt;
        }

        protected override void updateStay(float dt)
        {
            // The base stay logic runs before the time check, so it sees the frame as it was
            // before _normalOver may be raised below.
            base.updateStay(dt);
            //技能时间到达
            if(_currentEffectDuration >= _effectDuration)
            {
                // Nothing in this class lowers the flag again. Worked example: if setAnimation
                // returned 0.9 and each frame adds 0.03, the check passes on about the 30th frame
                // after the effect was added (float rounding can push it one frame later).
                _normalOver = true;
            }
            // Called on every stay frame, not only when the flag was just raised, so the base
            // decides each frame whether the skill is over.
            CheckNormalOver();
        }
        
        protected override void addActiveEffect()
        {
            base.addActiveEffect();
            
            // Restarts the timer for this activation. Without this, time left over from an earlier
            // run would end the new stay early.
            _currentEffectDuration = 0;
            
            // Each activation creates a new effect graph from the named asset key. The previous
            // one is expected to have been cleared by removeActiveEffect.
            _effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_impact_211");
            // Deer is the only skill here that puts its effect on _targetHero.enemyHero instead of
            // on _targetHero itself, and it uses heroAnimeNode rather than battleNode as the
            // parent.
            Hero heroReal = _targetHero.enemyHero;
            // The graph is added to its parent before its position is computed, because the graph
            // itself is passed to getBonePosition on the next line.
            heroReal.heroAnimeNode.effectTopNode.AddChild(_effectSa.graph);
            // Places the effect on the root bone of the hero it is attached to.
            _effectSa.graph.xy = heroReal.sa.getBonePosition(_effectSa.graph, "root");
            // Copies the hero's horizontal scale so the effect is mirrored the same way the hero
            // faces, for example -1 when the hero is flipped.
            _effectSa.graph.scaleX = heroReal.scaleX;
            // Subscribes the skill's stateEvent to the effect's animation events.
            // removeActiveEffect removes this same handler, so each activation adds and removes
            // exactly one subscription.
            _effectSa.state.Event += stateEvent;
            // false plays the animation once. The returned value becomes the limit that updateStay
            // compares the timer against, so the stay lasts as long as this animation does.
            _effectDuration = _effectSa.setAnimation(getAnimationBossName("impact1"), false);
        }
        
        protected override void removeActiveEffect()
        {
            // The base removal runs first. The effect is then released only if addActiveEffect
            // actually created one.
            base.removeActiveEffect();
            
            // Because _effectSa is nulled below, a second call does nothing, and a call made
            // before any activation is harmless.
            if (_effectSa != null)
            {
                // The handler is detached before the graph is removed, so the discarded animation
                // can no longer call back into this skill.
                _effectSa.state.Event -= stateEvent;
                FairyGUIChild.removeFromParent(_effectSa.graph);
                // Clearing the reference lets the null check above act as the "effect present"
                // marker.
                _effectSa = null;
            }
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class DoeActiveHeroSkill : HeroSkillInterval
    {
        /// <summary>
        /// The looping effect for this skill. It is set in addActiveEffect and cleared in
        /// removeActiveEffect.
        /// </summary>
        private SkeletonAnimation _sa;
        
        public DoeActiveHeroSkill()
        {
            
        }

        /// <summary>
        /// The same flag set as Panther, Wolf, Cormorant, Weasel, Rabbit and Kangaroo. What differs
        /// is the looping effect added below.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            
            // Clears NeedChangeBaseAttackSource only, leaving every other stay bit as the base set
            // it.
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
        }
        
        protected override void addActiveEffect()
        {
            base.addActiveEffect();
            
            // A local copy of _targetHero; the effect goes on the skill's own target and not on
            // its enemy.
            Hero heroReal = _targetHero;
            // Gets the effect from the hero through getEffectTopSa, unlike the timed skills, which
            // build and place their graph by hand.
            _sa = heroReal.getEffectTopSa("eft_buff_116");
            // true loops the animation, and the return value is not kept. This class has no timer,
            // so the effect stays until removeActiveEffect and the stay ends through the base
            // class only.
            _sa.setAnimation(getAnimationBossName("buff1"), true);
        }
        
        protected override void removeActiveEffect()
        {
            base.removeActiveEffect();
            
            // Returns early when no effect was added, or when it has already been removed.
            if (_sa == null)
                return;
    
            // Only the graph is detached. This class never subscribed to the effect's events, so
            // there is nothing to unsubscribe.
            FairyGUIChild.removeFromParent(_sa.graph);
            _sa = null;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class ChameleonActiveHeroSkill : HeroSkillInterval
    {
        
        public ChameleonActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Adds AnimeType and ShootEffect like the shooting skills, but does not clear
        /// NeedStopShoot or touch _overToHold. Only this class and Kingkong add MissRate.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.AnimeType;
            _skillState |= HeroSkillState.ShootEffect;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.MissRate;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class PantherActiveHeroSkill : HeroSkillInterval
    {
        public PantherActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Flag-only skill with the most common setup: four state bits plus clearing
        /// NeedChangeBaseAttackSource. Wolf, Cormorant, Weasel, Rabbit and Kangaroo match it
        /// exactly.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class BearActiveHeroSkill : HeroSkillInterval
    {
        //当前光环持续时间
        private float _currentEffectDuration;
        /// <summary>
        /// The limit taken from setAnimation, following the same timing scheme as
        /// DeerActiveHeroSkill.
        /// </summary>
        private float _effectDuration;
        private SkeletonAnimation _effectSa;
        
        public BearActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Same structure as Deer, but with a count of 4 and the effect placed on the target rather
        /// than on its enemy.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
            _checkAttack = true;
            // Four here; Fox and Bat use the same count.
            _attackCount = 4;
            _curAttackCount = 0;
        }

        public override void update(float dt)
        {
            base.update(dt);
            
            _currentEffectDuration += dt;
        }
        
        protected override void updateStay(float dt)
        {
            base.updateStay(dt);
            //技能时间到达
            if(_currentEffectDuration >= _effectDuration)
            {
                _normalOver = true;
            }
            CheckNormalOver();
        }
        
        protected override void addActiveEffect()
        {
            base.addActiveEffect();
            
            _currentEffectDuration = 0;
            
            // A different asset key from Deer's; the rest of the setup is identical.
            _effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_impact_213");
            // Attached to the target's battleNode.effectTopNode, which is the parent used by every
            // timed skill except Deer.
            _targetHero.battleNode.effectTopNode.AddChild(_effectSa.graph);
            _effectSa.graph.xy = _targetHero.sa.getBonePosition(_effectSa.graph, "root");
            _effectSa.graph.scaleX = _targetHero.scaleX;
            _effectSa.state.Event += stateEvent;
            // The stay length follows this one-shot animation's returned value, as in Deer.
            _effectDuration = _effectSa.setAnimation(getAnimationBossName("impact1"), false);
        }
        
        protected override void removeActiveEffect()
        {
            base.removeActiveEffect();
            
            // Same idempotent cleanup as Deer: unsubscribe, detach, then null.
            if (_effectSa != null)
            {
                _effectSa.state.Event -= stateEvent;
                FairyGUIChild.removeFromParent(_effectSa.graph);
                _effectSa = null;
            }
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class CatActiveHeroSkill : HeroSkillInterval
    {
        //当前光环持续时间
        private float _currentEffectDuration;
        private float _effectDuration;
        private SkeletonAnimation _effectSa;
        
        public CatActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// The same timed pattern with a count of 3, the only class here to use that value.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
            _checkAttack = true;
            // Three, unique among the counting skills.
            _attackCount = 3;
            _curAttackCount = 0;
        }

        public override void update(float dt)
        {
            base.update(dt);
            
            // The timer keeps adding even after the stay has ended. This is harmless because the
            // next addActiveEffect resets it.
            _currentEffectDuration += dt;
        }

        protected override void updateStay(float dt)
        {
            base.updateStay(dt);
            //技能时间到达
            if(_currentEffectDuration >= _effectDuration)
            {
                _normalOver = true;
            }
            CheckNormalOver();
        }
        
        protected override void addActiveEffect()
        {
            base.addActiveEffect();
            
            _currentEffectDuration = 0;
            
            // Uses an attack-tools effect asset rather than an impact asset; the placement steps
            // that follow are the same as Bear's.
            _effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_atktools_1");
            _targetHero.battleNode.effectTopNode.AddChild(_effectSa.graph);
            _effectSa.graph.xy = _targetHero.sa.getBonePosition(_effectSa.graph, "root");
            _effectSa.graph.scaleX = _targetHero.scaleX;
            _effectSa.state.Event += stateEvent;
            // The animation name is passed through getAnimationBossName before playing, as in
            // every effect here.
            _effectDuration = _effectSa.setAnimation(getAnimationBossName("tools3"), false);
        }
        
        protected override void removeActiveEffect()
        {
            base.removeActiveEffect();
            
            if (_effectSa != null)
            {
                _effectSa.state.Event -= stateEvent;
                FairyGUIChild.removeFromParent(_effectSa.graph);
                _effectSa = null;
            }
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class MonkeyActiveHeroSkill : HeroSkillInterval
    {
        //当前光环持续时间
        private float _currentEffectDuration;
        private float _effectDuration;
        private SkeletonAnimation _effectSa;
        
        public MonkeyActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// The timed pattern with a count of 5.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
            _checkAttack = true;
            // Five, unique among the counting skills.
            _attackCount = 5;
            _curAttackCount = 0;
        }
        
        public override void update(float dt)
        {
            base.update(dt);
            
            _currentEffectDuration += dt;
        }
        
        protected override void updateStay(float dt)
        {
            base.updateStay(dt);
            //技能时间到达
            if(_currentEffectDuration >= _effectDuration)
            {
                _normalOver = true;
            }
            CheckNormalOver();
        }
        
        protected override void addActiveEffect()
        {
            base.addActiveEffect();
            
            _currentEffectDuration = 0;
            
            // The effect is created fresh on each activation and released in removeActiveEffect,
            // so it never outlives the stay.
            _effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_atktools_2");
            _targetHero.battleNode.effectTopNode.AddChild(_effectSa.graph);
            _effectSa.graph.xy = _targetHero.sa.getBonePosition(_effectSa.graph, "root");
            _effectSa.graph.scaleX = _targetHero.scaleX;
            _effectSa.state.Event += stateEvent;
            // The same animation name as Bat, on a different asset.
            _effectDuration = _effectSa.setAnimation(getAnimationBossName("atktools1"), false);
        }
        
        protected override void removeActiveEffect()
        {
            base.removeActiveEffect();
            
            if (_effectSa != null)
            {
                _effectSa.state.Event -= stateEvent;
                FairyGUIChild.removeFromParent(_effectSa.graph);
                _effectSa = null;
            }
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class WolfActiveHeroSkill : HeroSkillInterval
    {
        public WolfActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Flag-only; identical in setup to Panther.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class CormorantActiveHeroSkill : HeroSkillInterval
    {
        public CormorantActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Flag-only; identical in setup to Panther.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class TortoiseActiveHeroSkill : HeroSkillInterval
    {
        public TortoiseActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Adds AnimeType but clears no stay bit, the same setup as Shrimp and Folivora.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.AnimeType;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class PenguinActiveHeroSkill : HeroSkillInterval
    {
        public PenguinActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Shooting-style setup matching Minotaur, without RemoveAllDebuff.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.AnimeType;
            _skillState |= HeroSkillState.ShootEffect;
            _skillState |= HeroSkillState.SkillDamageRate;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.ShootBulletEffect;
            _stayStatus &= ~HeroSkillStayStatus.NeedStopShoot;
            // Paired with clearing NeedStopShoot, as in the other shooting skills.
            _overToHold = false;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class KingkongActiveHeroSkill : HeroSkillInterval
    {
        //当前光环持续时间
        private float _currentEffectDuration;
        private float _effectDuration;
        private SkeletonAnimation _effectSa;
        
        public KingkongActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// The only timed skill that does not count attacks. It leaves _checkAttack, _attackCount
        /// and _curAttackCount as the base set them, adds SkillStatus, and clears
        /// NeedChangeBaseAttackSource instead of setting NeedResumeHeroSkillEffect.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _skillState |= HeroSkillState.MissRate;
            // Beheaded is set only by this class.
            _skillState |= HeroSkillState.Beheaded;
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
        }

        public override void update(float dt)
        {
            base.update(dt);
            
            _currentEffectDuration += dt;
        }
        
        protected override void updateStay(float dt)
        {
            // The timing works as in Deer, so the stay length here is the length of the impact
            // animation below.
            base.updateStay(dt);
            //技能时间到达
            if(_currentEffectDuration >= _effectDuration)
            {
                _normalOver = true;
            }
            CheckNormalOver();
        }
        
        protected override void addActiveEffect()
        {
            base.addActiveEffect();
            
            _currentEffectDuration = 0;
            
            // An impact effect attached to the target, placed and scaled the same way as Bear's.
            _effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_impact_212");
            _targetHero.battleNode.effectTopNode.AddChild(_effectSa.graph);
            _effectSa.graph.xy = _targetHero.sa.getBonePosition(_effectSa.graph, "root");
            _effectSa.graph.scaleX = _targetHero.scaleX;
            _effectSa.state.Event += stateEvent;
            _effectDuration = _effectSa.setAnimation(getAnimationBossName("impact1"), false);
        }
        
        protected override void removeActiveEffect()
        {
            // Cleanup matches the other timed skills. It is safe to call more than once because
            // _effectSa is nulled.
            base.removeActiveEffect();
            
            if (_effectSa != null)
            {
                _effectSa.state.Event -= stateEvent;
                FairyGUIChild.removeFromParent(_effectSa.graph);
                _effectSa = null;
            }
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class WeaselActiveHeroSkill : HeroSkillInterval
    {
        public WeaselActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Flag-only; identical in setup to Panther.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class DinosaurActiveHeroSkill : HeroSkillInterval
    {
        //当前光环持续时间
        private float _currentEffectDuration;
        private float _effectDuration;
        private SkeletonAnimation _effectSa;
        
        public DinosaurActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// The timed pattern with a count of 6, the highest in this file.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
            _checkAttack = true;
            // Six, unique among the counting skills.
            _attackCount = 6;
            _curAttackCount = 0;
        }
        
        public override void update(float dt)
        {
            base.update(dt);
            
            _currentEffectDuration += dt;
        }
        
        protected override void updateStay(float dt)
        {
            // The base runs first, then the end-of-effect check, then CheckNormalOver, the same
            // order used in all eight timed classes.
            base.updateStay(dt);
            //技能时间到达
            if(_currentEffectDuration >= _effectDuration)
            {
                _normalOver = true;
            }
            CheckNormalOver();
        }
        
        protected override void addActiveEffect()
        {
            base.addActiveEffect();
            
            _currentEffectDuration = 0;
            
            // The effect is attached to the target; the stay ends when this asset's one-shot
            // animation time has passed.
            _effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_atktools_3");
            _targetHero.battleNode.effectTopNode.AddChild(_effectSa.graph);
            _effectSa.graph.xy = _targetHero.sa.getBonePosition(_effectSa.graph, "root");
            _effectSa.graph.scaleX = _targetHero.scaleX;
            _effectSa.state.Event += stateEvent;
            // The same animation name as Fox, on a different asset.
            _effectDuration = _effectSa.setAnimation(getAnimationBossName("tools1"), false);
        }
        
        protected override void removeActiveEffect()
        {
            base.removeActiveEffect();
            
            if (_effectSa != null)
            {
                _effectSa.state.Event -= stateEvent;
                FairyGUIChild.removeFromParent(_effectSa.graph);
                _effectSa = null;
            }
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class RabbitActiveHeroSkill : HeroSkillInterval
    {
        public RabbitActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Flag-only; identical in setup to Panther.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class DogActiveHeroSkill : HeroSkillInterval
    {
        public DogActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Shooting-style setup matching Penguin, plus AddBullet.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.AnimeType;
            _skillState |= HeroSkillState.ShootEffect;
            _skillState |= HeroSkillState.SkillDamageRate;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.ShootBulletEffect;
            // AddBullet is set only by this class.
            _skillState |= HeroSkillState.AddBullet;
            _stayStatus &= ~HeroSkillStayStatus.NeedStopShoot;
            // Paired with clearing NeedStopShoot, as in the other shooting skills.
            _overToHold = false;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class FoxActiveHeroSkill : HeroSkillInterval
    {
        //当前光环持续时间
        private float _currentEffectDuration;
        private float _effectDuration;
        private SkeletonAnimation _effectSa;
        
        public FoxActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// The timed pattern with a count of 4, the same as Bear and Bat.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
            _checkAttack = true;
            _attackCount = 4;
            _curAttackCount = 0;
        }
        
        public override void update(float dt)
        {
            // Base update first, then the timer. The stay check itself lives in updateStay, not
            // here.
            base.update(dt);
            
            _currentEffectDuration += dt;
        }
        
        protected override void updateStay(float dt)
        {
            // Marks the stay finished once the timer reaches the limit, then lets CheckNormalOver
            // act on it.
            base.updateStay(dt);
            //技能时间到达
            if(_currentEffectDuration >= _effectDuration)
            {
                _normalOver = true;
            }
            CheckNormalOver();
        }
        
        protected override void addActiveEffect()
        {
            base.addActiveEffect();
            
            _currentEffectDuration = 0;
            
            // Each activation creates its own graph, so removeActiveEffect must run before the
            // next activation to avoid leaving an earlier graph attached.
            _effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_atktools_4");
            _targetHero.battleNode.effectTopNode.AddChild(_effectSa.graph);
            _effectSa.graph.xy = _targetHero.sa.getBonePosition(_effectSa.graph, "root");
            _effectSa.graph.scaleX = _targetHero.scaleX;
            _effectSa.state.Event += stateEvent;
            _effectDuration = _effectSa.setAnimation(getAnimationBossName("tools1"), false);
        }
        
        protected override void removeActiveEffect()
        {
            base.removeActiveEffect();
            
            // Detaches only when an effect exists, so calling this before any activation does
            // nothing.
            if (_effectSa != null)
            {
                _effectSa.state.Event -= stateEvent;
                FairyGUIChild.removeFromParent(_effectSa.graph);
                _effectSa = null;
            }
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class BeetleActiveHeroSkill : HeroSkillInterval
    {
        public BeetleActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Shooting-style setup matching Penguin, plus SaStateEvent.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.AnimeType;
            _skillState |= HeroSkillState.ShootEffect;
            _skillState |= HeroSkillState.SkillDamageRate;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.ShootBulletEffect;
            // Of the shooting-style skills, only this one and Walrus add SaStateEvent.
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus &= ~HeroSkillStayStatus.NeedStopShoot;
            // Paired with clearing NeedStopShoot, as in the other shooting skills.
            _overToHold = false;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class KangarooActiveHeroSkill : HeroSkillInterval
    {
        public KangarooActiveHeroSkill()
        {
            
        }

        /// <summary>
        /// Flag-only; identical in setup to Panther.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class ShrimpActiveHeroSkill : HeroSkillInterval
    {
        public ShrimpActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// The same setup as Tortoise: AnimeType added, no stay bit cleared.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.AnimeType;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class FolivoraActiveHeroSkill : HeroSkillInterval
    {
        public FolivoraActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// The same setup as Tortoise and Shrimp.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.AnimeType;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class ElephantActiveHeroSkill : HeroSkillInterval
    {
        public ElephantActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Starts from the common Panther setup and also sets NeedResumeHeroSkillEffect; Crab and
        /// Alpaca match it exactly.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            // The clear runs before the set, and the two touch different bits, so reversing the
            // order would give the same _stayStatus.
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
            _stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class WalrusActiveHeroSkill : HeroSkillInterval
    {
        public WalrusActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// Shooting-style setup matching Beetle, plus isShootDamage.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.AnimeType;
            _skillState |= HeroSkillState.ShootEffect;
            _skillState |= HeroSkillState.SkillDamageRate;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.ShootBulletEffect;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus &= ~HeroSkillStayStatus.NeedStopShoot;
            _overToHold = false;
            // Walrus is the only class here that sets isShootDamage.
            isShootDamage = true;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class CrabActiveHeroSkill : HeroSkillInterval
    {
        public CrabActiveHeroSkill()
        {
            
        }
        
        /// <summary>
        /// The same setup as Elephant and Alpaca.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
            _stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class BatActiveHeroSkill : HeroSkillInterval
    {
        //当前光环持续时间
        private float _currentEffectDuration;
        private float _effectDuration;
        private SkeletonAnimation _effectSa;
        
        public BatActiveHeroSkill()
        {
            
        }

        /// <summary>
        /// The timed pattern with a count of 4, identical in setup to Bear and Fox except for the
        /// effect asset.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
            _checkAttack = true;
            // Four, shared with Bear and Fox.
            _attackCount = 4;
            _curAttackCount = 0;
        }
    
        public override void update(float dt)
        {
            base.update(dt);
            
            _currentEffectDuration += dt;
        }
        
        protected override void updateStay(float dt)
        {
            // Same end-of-stay check as the other timed skills. It relies on addActiveEffect
            // having set _effectDuration for this activation.
            base.updateStay(dt);
            //技能时间到达
            if(_currentEffectDuration >= _effectDuration)
            {
                _normalOver = true;
            }
            CheckNormalOver();
        }
        
        protected override void addActiveEffect()
        {
            base.addActiveEffect();
            
            _currentEffectDuration = 0;
            
            // The attack-tools asset for this skill; placement and scale follow the target as in
            // Bear.
            _effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_atktools_5");
            _targetHero.battleNode.effectTopNode.AddChild(_effectSa.graph);
            _effectSa.graph.xy = _targetHero.sa.getBonePosition(_effectSa.graph, "root");
            _effectSa.graph.scaleX = _targetHero.scaleX;
            _effectSa.state.Event += stateEvent;
            // The one-shot duration sets the stay length, as in every timed skill.
            _effectDuration = _effectSa.setAnimation(getAnimationBossName("atktools1"), false);
        }
        
        protected override void removeActiveEffect()
        {
            base.removeActiveEffect();
            
            // Unsubscribes, detaches and nulls in that order, as in the other timed skills.
            if (_effectSa != null)
            {
                _effectSa.state.Event -= stateEvent;
                FairyGUIChild.removeFromParent(_effectSa.graph);
                _effectSa = null;
            }
        }
    }
    /// <summary>
    /// 角色智能主动
    /// </summary>
    public class AlpacaActiveHeroSkill : HeroSkillInterval
    {
        public AlpacaActiveHeroSkill()
        {
            
        }

        /// <summary>
        /// The same setup as Elephant and Crab.
        /// </summary>
        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus &= ~HeroSkillStayStatus.NeedChangeBaseAttackSource;
            // Sets NeedResumeHeroSkillEffect after clearing NeedChangeBaseAttackSource, leaving
            // every other stay bit as the base set it.
            _stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
        }
    }
}

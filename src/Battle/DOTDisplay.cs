/*
 * A debuff that damages its hero at a fixed interval until a set number of ticks has landed, and
 * shows a Spine effect while it runs. initialize turns the configured duration and cooldown into a
 * tick count. startWithUnit picks and attaches the effect by the enemy hero's foremanId, update
 * moves the effect, counts time and deals damage, and stop detaches the effects. CheckPause,
 * RestorePause and LastRoundRestoreSkill share the paused flag with update: while it is set, no
 * time accrues and the debuff cannot be removed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FairyGUI;

namespace Battle
{
	public class DOTDisplay : DisplaySkill
	{
		/// <summary>
		/// Seconds since the last tick; it is reset to zero on each tick, so any time past the
		/// cooldown is dropped.
		/// </summary>
		private float _currentDelay;
		private float _delay;
		private int _currentCount;
		private int _count;
		private float _rate;

		/// <summary>
		/// _effectBuffSa is placed at the root bone once at start, while _effectSa is moved to the
		/// eft_fish bone every update; either stays null when no branch in startWithUnit creates
		/// it.
		/// </summary>
		private Spine.Unity.SkeletonAnimation _effectBuffSa;
		private Spine.Unity.SkeletonAnimation _effectSa;

		public DOTDisplay ()
		{
		}

		#region implemented abstract members of SkillInterval

		public override void initialize (Dictionary<string, object> parameters)
		{
			base.initialize (parameters);
			buffType = BuffType.DeBuff;

			_currentDelay = 0f;
			_delay = DictionaryConvert.floatValue (parameters, "cooldown");
			_currentCount = 0;
			// Number of ticks dealt: a duration of 6 and a cooldown of 2 give 3 ticks, and 6.5
			// over 2 gives 3.25, which rounds to 3.
			_count = Mathf.RoundToInt (_duration / _delay);
			_rate = DictionaryConvert.floatValue (parameters, "rate");
		}

		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);
			Hero hero = (Hero)this.unit;

			// The effect depends on the enemy hero's foremanId. The values tested are distinct, so
			// at most one branch runs, and an id not listed gets no effect. Each effect is added
			// to the top effect node and mirrored with the hero's scaleX, and its animation name
			// gets the boss variant when the enemy is a boss.
			if (hero.enemyHero.instanceData.foremanId == 18 || hero.enemyHero.instanceData.foremanId == 32) {
				_effectBuffSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_buff_119", 2f);
				hero.battleNode.effectTopNode.AddChild (_effectBuffSa.graph);
				_effectBuffSa.graph.xy = hero.sa.getBonePosition (_effectBuffSa.graph, "root");
				_effectBuffSa.graph.scaleX = hero.scaleX;
				_effectBuffSa.setAnimation (getAnimationBossName ("buff1", hero.enemyHero.instanceData.isBoss), true);
			}

			if (hero.enemyHero.instanceData.foremanId == 4) {
				_effectBuffSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_buff_118", 2f);
				hero.battleNode.effectTopNode.AddChild (_effectBuffSa.graph);
				_effectBuffSa.graph.xy = hero.sa.getBonePosition (_effectBuffSa.graph, "root");
				_effectBuffSa.graph.scaleX = hero.scaleX;
				_effectBuffSa.setAnimation (getAnimationBossName ("buff1", hero.enemyHero.instanceData.isBoss), true);
			}

			if (hero.enemyHero.instanceData.foremanId == 14) {
				_effectBuffSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_buff_121", 2f);
				hero.battleNode.effectTopNode.AddChild (_effectBuffSa.graph);
				_effectBuffSa.graph.xy = hero.sa.getBonePosition (_effectBuffSa.graph, "root");
				_effectBuffSa.graph.scaleX = hero.scaleX;
				_effectBuffSa.setAnimation (getAnimationBossName ("buff1", hero.enemyHero.instanceData.isBoss), true);
			}

			// This id shows both a root effect and an eft_fish effect.
			if (hero.enemyHero.instanceData.foremanId == 23) {
				_effectBuffSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_buff_119", 2f);
				hero.battleNode.effectTopNode.AddChild (_effectBuffSa.graph);
				_effectBuffSa.graph.xy = hero.sa.getBonePosition (_effectBuffSa.graph, "root");
				_effectBuffSa.graph.scaleX = hero.scaleX;
				_effectBuffSa.setAnimation (getAnimationBossName ("buff1", hero.enemyHero.instanceData.isBoss), true);

				_effectSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_buff_120", 2f);
				hero.battleNode.effectTopNode.AddChild (_effectSa.graph);
				_effectSa.graph.xy = hero.sa.getBonePosition (_effectSa.graph, "eft_fish");
				_effectSa.graph.scaleX = hero.scaleX;
				_effectSa.setAnimation (getAnimationBossName ("buff1", hero.enemyHero.instanceData.isBoss), true);
			}

            if (hero.enemyHero.instanceData.foremanId == 36) {
                _effectSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_buff_122", 2f);
                hero.battleNode.effectTopNode.AddChild(_effectSa.graph);
                _effectSa.graph.xy = hero.sa.getBonePosition(_effectSa.graph, "eft_fish");
                _effectSa.graph.scaleX = hero.scaleX;
                // Plays buff1 and then buff2 in series instead of looping a single animation.
                String[] animations = { getAnimationBossName("buff1", hero.enemyHero.instanceData.isBoss), getAnimationBossName("buff2", hero.enemyHero.instanceData.isBoss) };
                _effectSa.runSeriesAnimation(animations,0f,false);
            }

            if (hero.enemyHero.instanceData.foremanId == 38)
            {
                _effectSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_buff_123", 2f);
                hero.battleNode.effectTopNode.AddChild(_effectSa.graph);
                _effectSa.graph.xy = hero.sa.getBonePosition(_effectSa.graph, "eft_fish");
                _effectSa.graph.scaleX = hero.scaleX;
                _effectSa.setAnimation(getAnimationBossName("buff1", hero.enemyHero.instanceData.isBoss), true);
            }

        }

		public override void update (float dt)
		{
			base.update (dt);
			
			if (_normalOver) {
				return;
			}
			
			if (paused) {
				return;
			}
			
			Hero hero = (Hero)unit;
			
			if (hero == null) {
				return;
			}

			// Re-reads the bone position every frame so the eft_fish effect follows it; the root
			// effect is placed only once.
			if(_effectSa!=null)
			{
				_effectSa.graph.xy = hero.sa.getBonePosition (_effectSa.graph, "eft_fish");
			}
			
			_currentDelay += dt;
			
			if (_currentDelay < _delay) {
				return;
			}
			_currentDelay = 0f;
			
			// Damage scales with the enemy hero's maxDamage: 200 at a rate of 0.15 deals 30 per
			// tick.
			int damage = Mathf.RoundToInt (hero.enemyHero.instanceData.maxDamage * _rate);
			hero.hurtByEnemy (damage, false, BattleDamageType.DeBuff);
			
			_currentCount++;
			
			// After the last tick the debuff marks itself over, and later updates return early.
			if (_currentCount >= _count) {
				_normalOver = true;
			}
		}

		public override void stop ()
		{
			base.stop ();
			
			// Both effects are nulled after removal, so a second stop call removes nothing more.
			if (_effectBuffSa != null) {
				FairyGUIChild.removeFromParent(_effectBuffSa.graph);
				_effectBuffSa = null;
			}

			if (_effectSa != null) {
				FairyGUIChild.removeFromParent(_effectSa.graph);
				_effectSa = null;
			}
		}

		public override void CheckPause ()
		{
			base.CheckPause ();
			
			if (paused) {
				return;
			}
			
			Hero hero = (Hero)unit;
			
			if (hero == null) {
				return;
			}
			
			// Only in PVE, an invincible hero freezes the debuff: it stops ticking and cannot be
			// removed until RestorePause or LastRoundRestoreSkill undoes this.
			if (hero.battleData.battleInput.battleModeType == BattleModeType.PVE && hero.instanceData.status == HeroStatus.Invincible) {
				canRemove = false;
				BuffStop ();
			}
		}

		public override void RestorePause ()
		{
			base.RestorePause ();
			
			// Restores only a debuff that is actually paused, so the hero node is not told to
			// restore a buff it never stopped.
			if (paused) {
				BuffRestore ();
				canRemove = true;
			}
		}

		public override void LastRoundRestoreSkill ()
		{
			base.LastRoundRestoreSkill ();
			// Unlike RestorePause, this restores without checking paused.
			BuffRestore ();
			canRemove = true;
		}

		private void BuffStop ()
		{
			// Setting paused first makes update return before it counts time; the hero node is
			// then given the buff id.
			paused = true;
			_buffAddHeroNode.heroNode.BuffStop (_buffId);
		}
		
		private void BuffRestore ()
		{
			paused = false;
			_buffAddHeroNode.heroNode.BuffRestore (_buffId);
		}

		#endregion
	}
}

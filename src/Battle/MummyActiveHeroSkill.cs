/*
 * Interval hero skill that pauses shooting and hero skills while two extra effects play at the
 * target. The bottom effect's animation length sets the effect time. The top dust effect's
 * animation events, like the target's own, drive HeroSkill.stateEvent, with damage hits capped at
 * three. update counts effect time, and during Stay the skill ends once that time reaches the
 * bottom animation's length. removeActiveEffect unhooks and removes both effects.
 */
using System.Collections.Generic;

using FairyGUI;

using UnityEngine;

using DG.Tweening;
using Spine.Unity;
using Spine;


namespace Battle
{
	public class MummyActiveHeroSkill : HeroSkillInterval
	{
		
		private float _currentEffectDuration;
		private float _effectDuration;
		private SkeletonAnimation _effectSa;
		private SkeletonAnimation _effectBottomSa;
		
		public MummyActiveHeroSkill()
		{
		}
		
		
		public override void initialize(Dictionary<string, object> parameters)
		{
			base.initialize(parameters);
			
			_skillState |= HeroSkillState.PauseShoot;
			_skillState |= HeroSkillState.PauseHeroSkill;
			
			_skillState |= HeroSkillState.SaStateEvent;		//处理沙尘暴的hit事件

			
			// With this flag, the skill button effect is removed on entering Stay.
			_stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkillEffect;
			
			// Only the first 3 skillDamageEvent hits deal damage.
			_checkAttack = true;
			_attackCount = 3;
			_curAttackCount = 0;
		}

		public override void update (float dt){
			base.update(dt);
			// Counts from addActiveEffect, so it covers Prepare as well as Stay.
			_currentEffectDuration += dt;
		}
		protected override void updateStay(float dt)
		{
			base.updateStay(dt);
			// Example: a 2.5 s bottom animation ends the skill on the first Stay update at or
			// after 2.5 s since the start.
			if (_currentEffectDuration >= _effectDuration)
			{
				_normalOver = true;
			}
			CheckNormalOver();
		}
		
		protected override void addActiveEffect()
		{
			base.addActiveEffect();
			_currentEffectDuration = 0;
			// 特效其他
			_effectBottomSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph  ("eft_atktools_6" , 2);
			_targetHero.battleNode.effectBottomNode.AddChild (_effectBottomSa.graph);
			_effectBottomSa.graph.xy = _targetHero.sa.getBonePosition(_effectBottomSa.graph , "root");
			_effectBottomSa.graph.scaleX = _targetHero.scaleX;
			_effectBottomSa.clearTracks();
			// The value setAnimation returns becomes the effect duration that updateStay compares
			// against.
			_effectDuration = _effectBottomSa.setAnimation(getAnimationBossName("atktools1"),false, 0 , 0);

			// 沙尘特效
			_effectSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph  ("eft_atktools_7" , 2);
			_targetHero.battleNode.effectTopNode.AddChild (_effectSa.graph);
			_effectSa.graph.xy = _targetHero.sa.getBonePosition(_effectSa.graph , "root");
			_effectSa.graph.scaleX = _targetHero.scaleX;
			// Unsubscribed in removeActiveEffect before the graph is removed.
			_effectSa.state.Event += stateEvent;
			_effectSa.setAnimation(getAnimationBossName("atktools1"), false, 0, 0);
		}
		
		protected override void removeActiveEffect()
		{
			base.removeActiveEffect();
			if (_effectSa != null)
			{
				_effectSa.state.Event -= stateEvent;
				_effectSa.graph.removeFromParent (true);
				_effectSa = null;
			}
			if (_effectBottomSa != null)
			{
				_effectBottomSa.graph.removeFromParent (true);
				_effectBottomSa = null;
			}
		}
	}
}

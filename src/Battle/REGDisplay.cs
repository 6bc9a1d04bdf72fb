/*
 * A buff that, on each hurt its hero takes, heals a share of the damage and plays a one-shot
 * effect at the root bone; it reports done once elapsed time reaches the duration.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
	public class REGDisplay : DisplaySkill
	{
		private float _rate;

		public REGDisplay ()
		{
		}

		#region implemented abstract members of SkillInterval

		public override void initialize (Dictionary<string, object> parameters)
		{
			base.initialize (parameters);
			buffType = BuffType.Buff;
			
			_rate = DictionaryConvert.floatValue (parameters, "rate");
		}

		public override void hurtEffect (bool isMaxDamageLevel, int damage)
		{
			base.hurtEffect (isMaxDamageLevel, damage);
			
			Hero hero = (Hero)unit;
			
			// 80 damage at a rate of 0.5 heals 40, and a new effect is created for every hurt.
			int addHp = Mathf.RoundToInt (damage * _rate);
			hero.buffByRecover (addHp);
			
			Spine.Unity.SkeletonAnimation sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_buff_116", 2f);
			hero.heroAnimeNode.effectTopNode.AddChild (sa.graph);
			sa.graph.xy = hero.sa.getBonePosition (sa.graph, "root");
			sa.graph.scaleX = hero.scaleX;
			sa.runRemoveActionByAnimation (getAnimationBossName ("buff1"));
		}
		
		public override bool isDone ()
		{
			return _elapsed >= _duration;
		}
		
		#endregion
	}
}

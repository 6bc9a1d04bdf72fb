/*
 * A debuff that raises the miss rate of the enemy of the hero it starts on by a configured rate
 * while active. stop removes the same amount. It ends purely by elapsed time.
 */
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;

using FairyGUI;

using Spine.Unity;

namespace Battle
{
	public class DeBuffMissDisplay : DisplaySkill
	{
		private SkeletonAnimation _effectSa;
		private float _rate;
		
		public DeBuffMissDisplay()
		{
		}
		
		public override void initialize (Dictionary<string, object> parameters)
		{
			base.initialize (parameters);
			
			buffType = "deBuff";
			
			_rate = DictionaryConvert.floatValue(parameters, "rate", 0f);
			_duration = DictionaryConvert.floatValue(parameters, "duration", 0f);
		}
		
		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);
			
			Hero unitHero = (Hero)this.unit;
			// stop removes exactly this _rate again, so the value must not change while the debuff
			// runs.
			unitHero.enemyHero.instanceData.addMissRate(_rate);
		}
		
		public override void stop ()
		{
			Hero unitHero = (Hero)unit;
			// The rate is removed only if the enemy's instance data still exists.
			if (unitHero.enemyHero.instanceData != null)
			{
				unitHero.enemyHero.instanceData.removeMissRate(_rate);
			}
			
			if (_effectSa != null)
			{
				_effectSa.graph.removeFromParent(true);
				_effectSa = null;
			}
			
			base.stop ();
		}
		
		public override bool isDone ()
		{
			// Uses the base interval's _elapsed instead of _normalOver, so the debuff lasts
			// exactly its configured duration.
			return _elapsed >= _duration;
		}
	}
}

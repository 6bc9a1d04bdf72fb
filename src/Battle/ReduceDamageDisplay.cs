/*
 * A buff that adds the configured rate to its hero's damage reduction from startWithUnit until
 * stop removes the same amount; it reports done once elapsed time reaches the duration read from
 * the parameters.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
	public class ReduceDamageDisplay : DisplaySkill
	{
		private float _rate;
		
		public ReduceDamageDisplay ()
		{
		}
		
		#region implemented abstract members of SkillInterval
		
		public override void initialize (Dictionary<string, object> parameters)
		{
			base.initialize (parameters);
			buffType = BuffType.Buff;
			
			_rate = DictionaryConvert.floatValue (parameters, "rate");
			_duration = DictionaryConvert.floatValue (parameters, "duration");
		}
		
		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);
			Hero hero = (Hero)this.unit;
			hero.instanceData.addReduceDamageRate(_rate);
		}
		
		public override void stop ()
		{
			Hero hero = (Hero)unit;
			// Must mirror the addition made in startWithUnit.
			hero.instanceData.removeReduceDamageRate(_rate);
			base.stop ();
		}
		
		public override bool isDone ()
		{
			return _elapsed >= _duration;
		}
		
		#endregion
	}
}

/*
 * A buff that raises its hero's miss rate by the configured rate from startWithUnit until stop
 * removes the same amount; it reports done once elapsed time reaches the duration.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
	public class MissDisplay : DisplaySkill
	{
		private float _rate;
		
		public MissDisplay ()
		{
		}
		
		#region implemented abstract members of SkillInterval
		
		public override void initialize (Dictionary<string, object> parameters)
		{
			base.initialize (parameters);
			buffType = BuffType.Buff;
			
			_rate = DictionaryConvert.floatValue (parameters, "rate");
		}
		
		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);
			Hero hero = (Hero)this.unit;
			hero.instanceData.addMissRate(_rate);
		}
		
		public override void stop ()
		{
			Hero hero = (Hero)unit;
			// Removes exactly what startWithUnit added, so each start must be paired with one
			// stop.
			hero.instanceData.removeMissRate(_rate);
			base.stop ();
		}
		
		public override bool isDone ()
		{
			return _elapsed >= _duration;
		}
		
		#endregion
	}
}

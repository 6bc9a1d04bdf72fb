/*
 * A buff that heals its hero by a share of the damage passed to damageLeech. It ends after
 * attackCount leeches, or, when attackCount is zero or less, after duration seconds measured on
 * its own timer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
	public class LeechDisplay : DisplaySkill
	{
		private float _rate;
		private int _attackCount;
		private int _currentAttackCount;
		private float _currentDelay;
		
		protected Hero _targetHero;

		public LeechDisplay ()
		{
		}

		#region implemented abstract members of SkillInterval

		public override void initialize (Dictionary<string, object> parameters)
		{
			base.initialize (parameters);
			buffType = BuffType.Buff;
			
			_rate = DictionaryConvert.floatValue (parameters, "rate");
			_duration = DictionaryConvert.floatValue (parameters, "duration");
			_attackCount = DictionaryConvert.intValue (parameters, "attackCount");
			
			_currentDelay = 0f;
			_currentAttackCount = 0;
		}

		public override void update (float dt)
		{
			base.update (dt);
			
			// A positive attackCount limits by leeches and ignores time; otherwise time alone ends
			// the buff.
			if (_attackCount > 0) {
				if (_currentAttackCount >= _attackCount) {
					_normalOver = true;
				}
			} else {
				_currentDelay += dt;
				
				if (_currentDelay >= _duration) {
					_normalOver = true;
				}
			}
		}
		
		public override void damageLeech (int damage)
		{
			// 120 damage at a rate of 0.25 restores 30 HP; each call counts as one attack and
			// triggers the leech effect.
			int addHp = Mathf.RoundToInt (damage * _rate);
			_targetHero.buffByRecover (addHp);
			
			_currentAttackCount++;
			
			_targetHero.triggerLeechEffect (null);
		}

		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);
			_targetHero = (Hero)this.unit;
		}

		public override void stop ()
		{
			base.stop ();
		}

		#endregion
	}
}

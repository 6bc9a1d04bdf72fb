/*
 * Base class for timed equipment skills. initialize takes the EquipmentSkillData from the
 * "equipmentSkillData" parameter and marks it as in effect. startWithUnit picks the target hero
 * (the user or the enemy), gets a buff id and may show a buff icon. Each update checks the end
 * conditions: a shot count, a duration, or both. Once either is met, it reports the skill's Tag to
 * the target's skill manager. stop clears the buff, starts the data's cooldown and drops the
 * target.
 */
using System.Collections.Generic;
using Spine.Unity;

namespace Battle{
	public class EquipmentSkill:SkillInterval{
		
		protected EquipmentSkillData _equipmentSkillData;

		private int _currentShootCount;
		private float _currentDuration;
		protected bool _updateOver;
		protected bool _normalOver;

		protected int _buffId;
		
		protected Hero _targetHero;

		private EquipmentSkillIconNode equipmentSkillIconNode;

		public EquipmentSkill(){}

		public override void initialize(Dictionary<string,object> parameters)
		{
			base.initialize (parameters);

			// A missing key throws KeyNotFoundException, and a value of another type throws
			// InvalidCastException.
			_equipmentSkillData = (EquipmentSkillData)(parameters["equipmentSkillData"]);
			_equipmentSkillData.isEffect = true;

			_updateOver = true;
		}

		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);
			
			Hero player = (Hero)(this.unit);
			_buffId = player.battleData.battleInput.GetBuffId();
			
			// Any EffectTarget other than HeroType.Self sends the skill to the enemy hero.
			_targetHero = (_equipmentSkillData.EffectTarget == HeroType.Self) ? player : player.enemyHero;

			if (_equipmentSkillData.BuffStatusType != null) 
			{
				_targetHero.heroNode.addBuff(_buffId, _equipmentSkillData.BuffStatusType, _equipmentSkillData.Duration);
			}
		}

		public override void update (float dt)
		{
			base.update (dt);
			
			updateOverType(dt);
		}

		public override void stopRound ()
		{
			_targetHero.heroNode.resetBuff(_buffId);
			base.stopRound ();
		}

		public override void stop ()
		{
			// _targetHero is used without a null check, so stop expects startWithUnit to have run.
			_targetHero.heroNode.resetBuff(_buffId);
			if (_equipmentSkillData != null) 
			{
				_equipmentSkillData.isEffect = false;
				_equipmentSkillData.SkillInCooldown();
			}

			_targetHero = null;

			base.stop ();
		}

		public override void statShootCount (bool byEnemy)
		{
			base.statShootCount (byEnemy);

			// Counts only shots from the side that StatShootTarget names: enemy shots for Enemy,
			// the user's own shots for Self.
			if ((byEnemy && _equipmentSkillData.StatShootTarget == HeroType.Enemy)||
				(!byEnemy && _equipmentSkillData.StatShootTarget == HeroType.Self)) 
			{
				_currentShootCount ++;
			}
		}

		public override bool isDone ()
		{
			return _normalOver;
		}

		public override void resetElapsed (Dictionary<string,object> parameters)
		{
			base.resetElapsed(parameters);
			// Only the shot count resets here. Elapsed duration keeps adding up.
			_currentShootCount = 0;
		}

		private void updateOverType(float dt)
		{
			// _updateOver is set true in initialize. While it is false, no end condition is
			// checked.
			if (!_updateOver) return;
			
			if (_equipmentSkillData.checkOverTypeStatus(BattleSkillOverType.ShootCount))
			{
				if (_currentShootCount >= _equipmentSkillData.ShootCount)
				{
					_normalOver = true;
				}
			}
			
			if (_equipmentSkillData.checkOverTypeStatus(BattleSkillOverType.Duration)) 
			{
				_currentDuration += dt;
				
				if (_currentDuration >= _equipmentSkillData.Duration)
				{
					_normalOver = true;
				}
			}

			// _normalOver is never cleared here, so SkillNormalOver is called again on each later
			// update while the target is set.
			if (_normalOver && _targetHero != null)
			{
				_targetHero.skillManager.SkillNormalOver(_equipmentSkillData.Tag);
			}
		}

		protected int getRemainShootCount
        {
            get
            {
                // Goes negative once more shots are counted than ShootCount.
                return _equipmentSkillData.ShootCount - _currentShootCount;
            }
        }
	}
}

/*
 * Heals the target hero at fixed intervals while the equipment skill lasts, and shows a buff
 * effect. startWithUnit sets a one-second cooldown and enters Prepare, which builds the effect
 * hidden. Each update adds dt to the cooldown and heals by the config's "recover" value when it
 * fills. It also moves from Prepare to Stay after 0.3 seconds. stopRound and stop switch to Over,
 * which removes the effect and halts healing.
 */
using Spine.Unity;

namespace Battle{
	public class CureEquipmentSkill:EquipmentSkill{
		
		private Spine.Unity.SkeletonAnimation _effectSa;

		private float _currentCooldown;
		private float _cooldown;

		private float _currentDelay;
		private float _delay;

		private CureEquipmentSkillStatus _status;

		public CureEquipmentSkill(){}

		private CureEquipmentSkillStatus status
        {
            get
            {
                return _status;
            }
            set
            {
                if (_status == value) 
                {
                    return;
                }
                _status = value;

                _currentDelay = 0;

                if (_status == CureEquipmentSkillStatus.Prepare)
                {
					_delay = 0.3f;
					addEffectAnimation();
                }
                else if (_status == CureEquipmentSkillStatus.Stay)
                {
					_effectSa.graph.visible = true;
    				_effectSa.setAnimation("buff2",true);
                }
                else if(_status == CureEquipmentSkillStatus.Over)
                {
					removeEffectAnimation();
                }
            }
        }

		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);

			_currentCooldown = 0;
			// With a one-second cooldown the first heal comes one second after the start, not at
			// once.
			_cooldown = 1;

			status = CureEquipmentSkillStatus.Prepare;
		}

		public override void update (float dt)
		{
			base.update (dt);

			if (!_normalOver) 
			{
				// Once Over is set, neither healing nor the delay advances, even though the base
				// class still runs.
				if (status == CureEquipmentSkillStatus.Over) return;

				_currentCooldown += dt;

				if (_currentCooldown >= _cooldown) 
				{
					_targetHero.buffByRecover(DictionaryConvert.intValue(_equipmentSkillData.Config, "recover"));
					// Leftover time is dropped. With 0.4 second frames the cooldown reads 0.4,
					// 0.8, then 1.2, heals, and restarts at 0, not 0.2.
					_currentCooldown = 0;
				}

				if (_status == CureEquipmentSkillStatus.Prepare) 
				{
					_currentDelay += dt;
					if (_currentDelay > _delay) 
					{
						status = CureEquipmentSkillStatus.Stay;
					}
				}
			}
		}

		public override void stopRound ()
		{
			status = CureEquipmentSkillStatus.Over;
			base.stopRound ();
		}

		public override void stop ()
		{
			// Set before base.stop so the effect is removed while the skill is still fully set up.
			status = CureEquipmentSkillStatus.Over;
			base.stop ();
		}

		private void addEffectAnimation()
		{
			// The effect is placed on the unit that started the skill, which is not _targetHero
			// when the data targets the enemy.
			Hero hero = (Hero)(this.unit);

			Spine.Unity.SkeletonAnimation sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_buff_113",2f);
			hero.heroAnimeNode.effectTopNode.AddChild(sa.graph);
			sa.graph.xy = hero.sa.getBonePosition(sa.graph, "root");
			sa.graph.scaleX = hero.scaleX;

			sa.runRemoveActionByAnimation("buff1");
			
			_effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_buff_113",2f);
			_effectSa.graph.visible = false;
			hero.heroAnimeNode.effectTopNode.AddChild(_effectSa.graph);
			_effectSa.graph.xy = hero.sa.getBonePosition(_effectSa.graph, "root");
			_effectSa.graph.scaleX = hero.scaleX;
		}

		private void removeEffectAnimation()
		{
			if (_effectSa!= null)
			{
				_effectSa.graph.removeFromParent();
				_effectSa = null;
			}
		}
	}
}

/*
 * Raises the target hero's minimum damage level to HeroData.MaxDamageLevel while the skill runs,
 * and shows buff effects on that hero. startWithUnit lets the base class choose _targetHero, sets
 * the level and enters Prepare, which creates the effects hidden. After 0.3 seconds of update
 * calls the status becomes Stay and the effects are shown. stopRound and stop switch to Over,
 * which removes the effects. Only stop puts the damage level back to HeroData.MinDamageLevel.
 */
using Spine.Unity;

namespace Battle{
	public class AllCritEquipmentSkill:EquipmentSkill{
		
		private Spine.Unity.SkeletonAnimation _effectSa1;
		private Spine.Unity.SkeletonAnimation _effectSa2;

		private float _currentDelay;
		private float _delay;

		private AllCritEquipmentSkillStatus _status;

		public AllCritEquipmentSkill(){}

		/// <summary>
		/// The setter does nothing when the value is unchanged, so setting Over a second time never
		/// removes the effects twice. Every real change resets _currentDelay.
		/// </summary>
		private AllCritEquipmentSkillStatus status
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

                if (_status == AllCritEquipmentSkillStatus.Prepare)
                {
					_delay = 0.3f;
					addEffectAnimation();
                }
                else if (_status == AllCritEquipmentSkillStatus.Stay)
                {
					// Both long-lived effects were created hidden in Prepare. Stay reveals them,
					// and only _effectSa1 is asked to loop.
					_effectSa1.graph.visible = true;
					_effectSa1.setAnimation("buff2",true);
					_effectSa2.graph.visible = true;
					_effectSa2.setAnimation("ui1");
                }
                else if(_status == AllCritEquipmentSkillStatus.Over)
                {
					removeEffectAnimation();
                }
            }
        }

		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);

			Hero hero = _targetHero;
			hero.instanceData.minDamageLevel = HeroData.MaxDamageLevel;

			status = AllCritEquipmentSkillStatus.Prepare;
		}

		public override void update (float dt)
		{
			base.update (dt);

			if (_status == AllCritEquipmentSkillStatus.Prepare)
			{
				_currentDelay += dt;
				// The test is strict, so with 0.1 second frames Stay begins on the fourth frame
				// (0.4 > 0.3), not the third.
				if (_currentDelay > _delay) 
				{
					status = AllCritEquipmentSkillStatus.Stay;
				}
			}
		}

		public override void stopRound ()
		{
			// Runs before base.stopRound so the effects go before the base class resets the buff.
			status = AllCritEquipmentSkillStatus.Over;
			base.stopRound ();
		}

		public override void stop ()
		{
			// _targetHero must be read before base.stop, which sets it to null. Setting Over also
			// goes through removeEffectAnimation, which uses it.
			Hero hero = _targetHero;
			// 伤害为正常伤害
			hero.instanceData.minDamageLevel = HeroData.MinDamageLevel;
			status = AllCritEquipmentSkillStatus.Over;
			base.stop ();
		}

		private void addEffectAnimation()
		{
			Hero hero = _targetHero;

			// This first effect is not stored in a field. It is handed to
			// runRemoveActionByAnimation with "buff1", and removeEffectAnimation never touches it.
			Spine.Unity.SkeletonAnimation sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_buff_111",2f);
			hero.heroAnimeNode.effectTopNode.AddChild(sa.graph);
			sa.graph.xy = hero.sa.getBonePosition(sa.graph, "root");
			sa.graph.scaleX = hero.scaleX;

			sa.runRemoveActionByAnimation("buff1");


			_effectSa1 = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_buff_111",2f);
			_effectSa1.graph.visible = false;
			hero.heroAnimeNode.effectTopNode.AddChild(_effectSa1.graph);
			_effectSa1.graph.xy = hero.sa.getBonePosition(_effectSa1.graph, "root");
			_effectSa1.graph.scaleX = hero.scaleX;


			_effectSa2 = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_226",2f);
			_effectSa2.graph.visible = false;
			hero.swingNode.AddChildAt(_effectSa2.graph, 3);
			// The overlay spans the screen width and the height of bgHigh, and its position is the
			// centre of bgHigh.
			_effectSa2.graph.SetSize(ScreenParams.Width,hero.swingNode.bgHigh.actualHeight);
			_effectSa2.graph.xy = new UnityEngine.Vector2(hero.swingNode.bgHigh.x + hero.swingNode.bgHigh.actualWidth/2, hero.swingNode.bgHigh.y + hero.swingNode.bgHigh.actualHeight/2);
			float aScaleX = 1;

			if (GlobalController.Instance.isIpad)
			{
				// On iPad the overlay is stretched sideways by swingNode width divided by 770. A
				// width of 1540 gives a scale of 2.
				aScaleX = hero.swingNode.width/770;
			}

			_effectSa2.graph.SetScale(aScaleX,1);
			hero.swingNode.isAllCritEffect = true;
		}

		private void removeEffectAnimation()
		{
			// The null checks make removal a no-op when the effects were never created or are
			// already gone.
			if (_effectSa1 != null)
			{
				_effectSa1.graph.removeFromParent();
				_effectSa1 = null;
			}

			if (_effectSa2 != null)
			{
				_effectSa2.graph.removeFromParent();
				_effectSa2 = null;
			}

			Hero hero = _targetHero;
			hero.swingNode.isAllCritEffect = false;
		}
	}
}

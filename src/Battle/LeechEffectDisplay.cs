/*
 * Plays a one-off animation at the hero's "eft_xixue" bone and moves it with that bone each frame.
 * The skill ends once the time returned by setAnimation has passed. stop removes the graph.
 */
using System.Collections.Generic;
using Spine.Unity;

namespace Battle{
	public class LeechEffectDisplay: DisplaySkill{
		
		private float _currentDelay;
		private float _delay;

		protected Hero _targetHero;
		private Spine.Unity.SkeletonAnimation _effectSa;

		public LeechEffectDisplay(){}

		public override void initialize(Dictionary<string,object> parameters)
		{
			base.initialize (parameters);
		}

		public override void update (float dt)
		{
			base.update (dt);

			_currentDelay += dt;

			// Once the delay is reached, the position is no longer updated. The graph stays on
			// screen until stop.
			if (_currentDelay >= _delay)
			{
				_normalOver = true;
			}

			if (_targetHero == null || _normalOver) return;

			if (_effectSa != null)
			{
				_effectSa.graph.xy = _targetHero.sa.getBonePosition(_effectSa.graph, "eft_xixue");
			}
		}

		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);

			_targetHero = (Hero)this.unit;

			_effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_buff_116",2f);
			_targetHero.battleNode.effectTopNode.AddChild(_effectSa.graph);
			_effectSa.graph.xy = _targetHero.sa.getBonePosition(_effectSa.graph, "eft_xixue");
			_effectSa.graph.scaleX = _targetHero.scaleX;

    		// The value returned by setAnimation becomes the skill's lifetime.
    		_delay = _effectSa.setAnimation("buff2");
		}

		public override void stop ()
		{
			base.stop ();

			if (_effectSa!= null)
			{
				_effectSa.graph.removeFromParent();
				_effectSa = null;
			}
		}
	}
}

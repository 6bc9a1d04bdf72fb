/*
 * Heals the hero the buff is attached to at a fixed interval while a looping effect plays on it.
 * initialize derives the tick count from duration divided by cooldown. update accumulates time,
 * heals rate times max health on each tick, and sets _normalOver after the last tick, which
 * DisplaySkill.isDone reports.
 */
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;

using FairyGUI;

using Spine.Unity;

namespace Battle
{
	public class CureDisplay : DisplaySkill
	{
		private float _currentDelay;
		private float _delay;
		private int _currentCount;
		private int _count;
		private float _rate;
		
		private SkeletonAnimation _sa;
		
		public CureDisplay()
		{
		}
		
		public override void initialize (Dictionary<string, object> parameters)
		{
			base.initialize (parameters);
			
			buffType = "buff";
			
			_rate = DictionaryConvert.floatValue(parameters, "rate", 0f);
			_currentDelay = 0;
			_delay = DictionaryConvert.floatValue(parameters, "cooldown", 0f);
			_currentCount = 0;
			// Example: duration 5 and cooldown 1 give 5 heals, while duration 5 and cooldown 2
			// round 2.5 to 2 heals.
			_count = Mathf.RoundToInt(_duration / _delay);
		}
		
		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);
			
			// 添加buff动画
			_sa = _buffAddHeroNode.getEffectTopSa("eft_buff_116" , "root", 2);
			_sa.setAnimation(getAnimationBossName("buff1"), true, 0 , 0);
		}
		
		public override void stop ()
		{
			base.stop ();
			
			if (_sa == null)
			{
				return;
			}
			_sa.graph.removeFromParent(true);
			_sa = null;
			
		}
		
		public override void update (float dt)
		{
			base.update (dt);
			if (_normalOver)
			{
				return;
			}
			
			_currentDelay += dt;
			
			if (_currentDelay < _delay)
			{
				return;
			}
			
			// The timer resets to zero rather than subtracting the cooldown, so time past the
			// cooldown in a long frame is dropped. Example heal: rate 0.05 and max health 2000
			// give 100 per tick.
			_currentDelay = 0;
			
			// 计算回血值
		    int recover = Mathf.RoundToInt(_rate * _buffAddHeroNode.instanceData.maxHealth);
			_buffAddHeroNode.buffByRecover(recover);
			
			// The tick count ends the buff, not elapsed time.
			_currentCount++;
			if (_currentCount >= _count)
			{
				_normalOver = true;
			}
		}
	}
}

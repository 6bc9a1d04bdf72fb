/*
 * Interval hero skill with the same bullet-empowering flag set as the crocodile skill, plus a hook
 * on the target's animation events. Because damage is timed at shoot, HeroSkill.stateEvent ignores
 * skillDamageEvent for this skill.
 */
using System.Collections.Generic;

namespace Battle
{
	public class EagleActiveHeroSkill : HeroSkillInterval
	{
		public EagleActiveHeroSkill()
		{
		}
		
		
		public override void initialize(Dictionary<string, object> parameters)
		{
			base.initialize(parameters);
			
			_skillState |= HeroSkillState.SkillStatus;
			_skillState |= HeroSkillState.AnimeType;
			_skillState |= HeroSkillState.ShootEffect;
			_skillState |= HeroSkillState.SkillDamageRate;
			_skillState |= HeroSkillState.PauseShoot;
			_skillState |= HeroSkillState.PauseHeroSkill;
			
			_skillState |= HeroSkillState.ShootBulletEffect;
			// Subscribes stateEvent to the target's animation events from start until stop.
			_skillState |= HeroSkillState.SaStateEvent;
			
			_stayStatus &= ~HeroSkillStayStatus.NeedResumeHeroSkillEffect;
			
			_overToHold = false;
			
			// 伤害时机shoot
			isShootDamage = true;
		}
	}
}

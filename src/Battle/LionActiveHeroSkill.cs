/*
 * Interval hero skill that changes status and animation, suppresses shoot effects, pauses shooting
 * and hero skills, and makes the target ignore hurt. It hooks the target's animation events and
 * keeps the default AttackHold on stop.
 */
using System.Collections.Generic;

namespace Battle
{
	public class LionActiveHeroSkill : HeroSkillInterval
	{
		public LionActiveHeroSkill()
		{
		}
		
		
		public override void initialize(Dictionary<string, object> parameters)
		{
			base.initialize(parameters);
			
			_skillState |= HeroSkillState.SkillStatus;
			_skillState |= HeroSkillState.AnimeType;
			_skillState |= HeroSkillState.ShootEffect;
			_skillState |= HeroSkillState.PauseShoot;
			_skillState |= HeroSkillState.PauseHeroSkill;
			_skillState |= HeroSkillState.IngoreHurt;
			
			_skillState |= HeroSkillState.SaStateEvent;
		}
	}
}

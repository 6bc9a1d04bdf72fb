/*
 * Configures an interval hero skill on top of the base flags. It changes the target's status and
 * animation type, suppresses shoot effects, adds the skill damage rate, pauses shooting and other
 * hero skills, and empowers unused bullets.
 */
using System.Collections.Generic;

namespace Battle
{
	public class CrocodileActiveHeroSkill : HeroSkillInterval
	{
		public CrocodileActiveHeroSkill()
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
			
			// Clearing this flag keeps the skill button effect on when the Stay phase starts.
			_stayStatus &= ~HeroSkillStayStatus.NeedResumeHeroSkillEffect;
			
			// With this false, stop does not put the target back on the looping AttackHold track.
			_overToHold = false;
		}
	}
}

/*
 * Interval hero skill with the crocodile skill's flags plus AddBullet. On start it adds
 * addBulletCount bullets to the target, refills, and empowers unused bullets. It also changes
 * status and animation, adds a damage rate, and pauses shooting and hero skills.
 */
using System.Collections.Generic;

namespace Battle
{
	public class SnakeActiveHeroSkill : HeroSkillInterval
	{
		public SnakeActiveHeroSkill()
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
			// Bullets are added once at start; stop does not remove them.
			_skillState |= HeroSkillState.AddBullet;
			
			_stayStatus &= ~HeroSkillStayStatus.NeedResumeHeroSkillEffect;
			
			_overToHold = false;
		}
	}
}

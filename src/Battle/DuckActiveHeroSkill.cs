/*
 * Active hero skill that differs from its base only in flags: it adds the skill status, pause
 * shooting, pause hero skill and event flags, and drops Play2.
 */
using Spine.Unity;

namespace Battle
{
    public class DuckActiveHeroSkill : HeroSkillInterval
    {
        public DuckActiveHeroSkill() : base()
        {

        }

        public override void initialize(System.Collections.Generic.Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            _skillState |= HeroSkillState.SkillStatus;
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            _stayStatus &= ~HeroSkillStayStatus.Play2;
        }
    }
}

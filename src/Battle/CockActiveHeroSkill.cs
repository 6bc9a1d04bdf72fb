/*
 * Active hero skill that, while active, pauses regular shooting and other hero skills and shows
 * two effect animations on the target hero. The effect fields hold animations only between
 * addActiveEffect and removeActiveEffect.
 */
using Spine.Unity;

namespace Battle
{
    public class CockActiveHeroSkill : HeroSkillInterval
    {
        private SkeletonAnimation _effectSa1;

        private SkeletonAnimation _effectSa2;

        public CockActiveHeroSkill() : base()
        {

        }

        public override void initialize(System.Collections.Generic.Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            // The flags are OR-ed onto whatever the base initialize set, so these lines must
            // follow the base call.
            _skillState |= HeroSkillState.PauseShoot;
            _skillState |= HeroSkillState.PauseHeroSkill;
            _skillState |= HeroSkillState.SaStateEvent;
            // Clears only the Play2 bit and keeps the other stay bits as the base set them.
            _stayStatus &= ~HeroSkillStayStatus.Play2;
        }

        protected override void addActiveEffect()
        {
            base.addActiveEffect();
            _effectSa1 = _targetHero.getEffectTopSa("eft_buff_115", "root", 2f);
            _effectSa1.setAnimation(getAnimationBossName("buff2"), false, 0, 0f);
            _effectSa2 = _targetHero.getEffectTopSa("eft_buff_116", "root", 2f);
            _effectSa2.setAnimation(getAnimationBossName("buff1"), false, 0, 0f);
        }

        protected override void removeActiveEffect()
        {
            base.removeActiveEffect();
            // The null checks let removal run even when addActiveEffect never ran or cleanup
            // already happened.
            if (_effectSa1 != null)
            {
                _effectSa1.graph.removeFromParent(true);
                _effectSa1 = null;
            }
            if (_effectSa2 != null)
            {
                _effectSa2.graph.removeFromParent(true);
                _effectSa2 = null;
            }
        }
    }
}

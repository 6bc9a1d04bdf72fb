/*
 * Shoot skill using the SkillClass.MutiplyTimesDamageObject damage object, configured with the
 * first hero skill's bulletDamages and with showOnceHurtEffect set true; it pauses the hero's
 * regular shooting while it runs.
 */
using System.Collections.Generic;

namespace Battle
{
    public class SnakeShootSkill : HeroShootSkill
    {
        public SnakeShootSkill() : base()
        {
        }

        protected override string damageObjectClass => SkillClass.MutiplyTimesDamageObject;

        protected override Dictionary<string, object> damageObjectConfig
        {
            get
            {
                var skill = _hero.instanceData.heroSkillManger.getFirstHeroSkillBattleData();
                if (skill != null)
                {
                    return new Dictionary<string, object>
                    {
                        { "bulletDamages", skill.config["bulletDamages"] },
                        { "showOnceHurtEffect", true },
                    };
                }
                // Without hero skill data the damage object gets a null config.
                return null;
            }
        }

        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            _ignoreShoot = false;
        }
    }
}

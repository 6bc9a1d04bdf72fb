/*
 * Shoot skill that uses the SkillClass.MutiplyTimesDamageObject damage object, fed with the
 * bulletDamages list from the hero's first hero skill, and that pauses the hero's regular shooting
 * while it runs.
 */
using System.Collections.Generic;

namespace Battle
{
    public class DogShootSkill : HeroShootSkill
    {
        public DogShootSkill() : base()
        {
        }

        protected override string damageObjectClass => SkillClass.MutiplyTimesDamageObject;

        protected override Dictionary<string, object> damageObjectConfig
        {
            get
            {
                // Reads _hero, so it only works once startWithUnit has set the hero.
                var skill = _hero.instanceData.heroSkillManger.getFirstHeroSkillBattleData();
                if (skill != null)
                {
                    return new Dictionary<string, object>
                    {
                        { "bulletDamages", skill.config["bulletDamages"] }
                    };
                }
                // Without hero skill data the damage object is initialized with a null config.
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

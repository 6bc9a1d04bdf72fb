/*
 * Shoot skill that keeps the base damage handling but pauses the hero's regular shooting while it
 * runs.
 */
using System.Collections.Generic;

namespace Battle
{
    public class KittyCatShootSkill : HeroShootSkill
    {
        public KittyCatShootSkill() : base()
        {
        }

        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            _ignoreShoot = false;
        }
    }
}

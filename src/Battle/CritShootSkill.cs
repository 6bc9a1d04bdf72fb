/*
 * A shoot skill with no behavior beyond HeroShootSkill's defaults.
 */
namespace Battle
{
    public class CritShootSkill : HeroShootSkill
    {

        public CritShootSkill() : base()
        {

        }
    }
}

/*
 * A shoot skill that uses HeroShootSkill's default behavior unchanged.
 */
namespace Battle
{
    public class NormalShootSkill : HeroShootSkill
    {

        public NormalShootSkill() : base()
        {

        }
    }
}

/*
 * Subclass of KittyCatShootSkill that adds no behavior of its own.
 */
namespace Battle
{
    public class KittyCatCritShootSkill : KittyCatShootSkill
    {
        public KittyCatCritShootSkill() : base()
        {

        }
    }
}

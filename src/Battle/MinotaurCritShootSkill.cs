/*
 * Subclass of MinotaurShootSkill that adds no behavior of its own.
 */
namespace Battle
{
    public class MinotaurCritShootSkill : MinotaurShootSkill
    {
        public MinotaurCritShootSkill() : base()
        {

        }

    }
}

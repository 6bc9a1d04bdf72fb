/*
 * Subclass of PenguinShootSkill that adds no behavior of its own.
 */
namespace Battle
{
    public class PenguinCritShootSkill : PenguinShootSkill
    {
        public PenguinCritShootSkill() : base()
        {

        }
    }
}

/*
 * Subclass of DogShootSkill that adds no behavior of its own.
 */
namespace Battle
{
    public class DogCritShootSkill : DogShootSkill
    {
        public DogCritShootSkill() : base()
        {

        }
    }
}

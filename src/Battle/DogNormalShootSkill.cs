/*
 * Subclass of DogShootSkill with no added behavior or state.
 */
namespace Battle
{
    public class DogNormalShootSkill : DogShootSkill
    {
        public DogNormalShootSkill() : base()
        {

        }

    }
}

/*
 * Subclass of PenguinShootSkill with no added behavior or state.
 */
namespace Battle
{
    public class PenguinNormalShootSkill : PenguinShootSkill
    {
        public PenguinNormalShootSkill() : base()
        {

        }

    }
}

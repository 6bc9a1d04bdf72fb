/*
 * Subclass of MinotaurShootSkill with no added behavior or state.
 */
namespace Battle
{
    public class MinotaurNormalShootSkil : MinotaurShootSkill
    {
        public MinotaurNormalShootSkil() : base()
        {

        }

    }
}

/*
 * Subclass of KittyCatShootSkill with no added behavior or state.
 */
namespace Battle
{
    public class KittyCatNormalShootSkil : KittyCatShootSkill
    {
        public KittyCatNormalShootSkil() : base()
        {

        }

    }
}

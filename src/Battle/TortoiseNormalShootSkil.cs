/*
 * Subclass of TortoiseShootSkill with no added behavior or state.
 */
namespace Battle
{
    public class TortoiseNormalShootSkil : TortoiseShootSkill
    {
        public TortoiseNormalShootSkil() : base()
        {

        }

    }
}

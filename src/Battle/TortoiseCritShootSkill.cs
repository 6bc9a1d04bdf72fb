/*
 * Subclass of TortoiseShootSkill that adds no behavior of its own.
 */
namespace Battle
{
    public class TortoiseCritShootSkill : TortoiseShootSkill
    {
        public TortoiseCritShootSkill() : base()
        {

        }

    }
}

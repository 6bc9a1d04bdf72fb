/*
 * Subclass of SnakeShootSkill with no added behavior or state.
 */
namespace Battle
{
    public class SnakeNormalShootSkil : SnakeShootSkill
    {
        public SnakeNormalShootSkil() : base()
        {

        }

    }
}

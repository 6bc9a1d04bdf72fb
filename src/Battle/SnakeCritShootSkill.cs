/*
 * Subclass of SnakeShootSkill that adds no behavior of its own.
 */
namespace Battle
{
    public class SnakeCritShootSkill : SnakeShootSkill
    {
        public SnakeCritShootSkill() : base()
        {

        }

    }
}

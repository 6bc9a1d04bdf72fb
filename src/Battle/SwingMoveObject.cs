/*
 * Motion state that SwingNode keeps for its pointer and for its moving zone: status, speed, and a
 * direction sign in rate.
 */
namespace Battle
{
    public class SwingMoveObject
    {
        public SwingMoveStatus status;
        public float speed;
        public float rate;
        public SwingMoveObject()
        {
        }
    }
}

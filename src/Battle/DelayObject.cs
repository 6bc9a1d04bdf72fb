namespace Battle
{
    /// <summary>
    /// A repeating timer driven by the battle's update: update adds the frame time to currentDelay,
    /// and once it reaches delay, currentDelay starts again from 0 and onUpdateCall runs.
    /// </summary>
    public class DelayObject
    {
        public float delay;
        public float currentDelay;
        public DelayObjectUpdate onUpdateCall;

        public void update(float dt)
        {
            currentDelay += dt;
            if (currentDelay < delay)
            {
                return;
            }
            currentDelay = 0;
            if (onUpdateCall != null)
            {
                onUpdateCall();
            }
        }
    }
}

namespace Battle
{
    /// <summary>
    /// A bool kept by reference, so the hero and its skills can share one flag.
    /// </summary>
    public class BoolObject
    {
        public bool result;

        public BoolObject(bool result)
        {
            this.result = result;
        }
    }
}

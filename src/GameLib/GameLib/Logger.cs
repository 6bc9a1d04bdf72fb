namespace GameLib
{
    /// <summary>
    /// The maker's logger; only imported under this name so far.
    /// </summary>
    public static class Logger
    {
    }
}

/// <summary>
/// The maker's integer constants: NotFound is what IndexOf and FindIndex give when nothing
/// matches, MinusTwo marks "not even looked up" below it.
/// </summary>
public static class IC
{
    public const int NotFound = -1;
    public const int MinusTwo = -2;
}

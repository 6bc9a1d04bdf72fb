/// <summary>
/// Plain int constants 1, 2 and 3 rather than an enum.
/// </summary>
public class ComplexType
{
	public const int Junior = 1;

	public const int Senior = 2;

	public const int Master = 3;
}

/// <summary>
/// Plain int constants rather than an enum; here senior is 1 and junior is 2.
/// </summary>
public class CowboyPackageId
{
	public const int senior = 1;

	public const int junior = 2;

	public const int friend = 3;
}

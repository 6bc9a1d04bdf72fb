/// <summary>
/// Shared state name strings, held as public static fields that, unlike constants, can be
/// reassigned at runtime.
/// </summary>
public sealed class ControllerDefine
{
	public static string None = "none";
	public static string Normal = "normal";
	public static string YES = "yes";
	public static string NO = "no";
	public static string Show = "show";
	public static string Hide = "hide";
	public static string Max = "max";
}

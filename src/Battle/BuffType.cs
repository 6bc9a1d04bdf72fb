/*
 * String tags naming whether a skill counts as a buff, a debuff or normal.
 */
namespace Battle
{
	public class BuffType
	{
		public const string Buff = "buff";
		public const string DeBuff = "deBuff";
		public const string Normal = "normal";
	}
}

/*
 * Groups the string identifiers of the five education tab pages as constants.
 */
namespace EducationUI
{
	public class EduTabPage
	{
		public const string Manto = "manto";
		public const string Trade = "trade";
		public const string Battle = "battle";
		public const string Weapon = "weapon";
		public const string Mates = "mates";
	}

}

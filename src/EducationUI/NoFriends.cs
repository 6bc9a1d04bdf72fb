/*
 * Exposes the text field at child 0 of the NoFriends package item, bound in ConstructFromXML after
 * CreateInstance builds it by name.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class NoFriends : GComponent
	{
		public GTextField label;

		public const string URL = "ui://i5c3g3lsdcx58g";

		public NoFriends()
		{
		}

		public static NoFriends CreateInstance()
		{
			return (NoFriends)UIPackage.CreateObject("EducationUI", "NoFriends");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			label = (GTextField)GetChildAt(0);
		}
	}
}

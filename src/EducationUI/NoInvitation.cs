/*
 * Same shape as NoFriends: the NoInvitation package item with its text field at child 0, bound in
 * ConstructFromXML.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class NoInvitation : GComponent
	{
		public GTextField label;

		public const string URL = "ui://i5c3g3lsidc98c";

		public NoInvitation()
		{
		}

		public static NoInvitation CreateInstance()
		{
			return (NoInvitation)UIPackage.CreateObject("EducationUI", "NoInvitation");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			label = (GTextField)GetChildAt(0);
		}
	}
}

namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	/// <summary>
	/// A tab of the home screen's bottom bar; the red point shows that something on its page waits
	/// for the player.
	/// </summary>
	public class EduTabButton : GButton
	{
		public GImage redPoint;

		// The item id is made up within the package id (i5c3g3ls); no file gives it.
		public const string URL = "ui://i5c3g3lsedtb0";

		public static EduTabButton CreateInstance()
		{
			return (EduTabButton)UIPackage.CreateObject("EducationUI", "EduTabButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			redPoint = (GImage)GetChildAt(0);
		}
	}
}

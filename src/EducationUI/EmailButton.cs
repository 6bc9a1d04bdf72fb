namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	/// <summary>
	/// The mail button of EmailInfoNode; it binds no children.
	/// </summary>
	public class EmailButton : GButton
	{
		// The item id is made up within the package id (i5c3g3ls); no file gives it.
		public const string URL = "ui://i5c3g3lsembt0";

		public static EmailButton CreateInstance()
		{
			return (EmailButton)UIPackage.CreateObject("EducationUI", "EmailButton");
		}
	}
}

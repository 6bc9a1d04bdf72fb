/*
 * Binds the MatesTab package item: controller 0 and three buttons at children 0, 1 and 2, taken in
 * layout order after the base component is built.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class MatesTab : GComponent
	{
		public Controller skillType;
		public GButton addButton;
		public GButton listButton;
		public GButton requestButton;
		public const string URL = "ui://i5c3g3lsidc97t";

		public MatesTab()
		{
		}

		public static MatesTab CreateInstance()
		{
			return (MatesTab)UIPackage.CreateObject("EducationUI", "MatesTab");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			skillType = GetControllerAt(0);
			addButton = (GButton)GetChildAt(0);
			listButton = (GButton)GetChildAt(1);
			requestButton = (GButton)GetChildAt(2);
		}
	}
}

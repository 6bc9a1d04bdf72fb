/*
 * Binds the HeroHeadNode package item: two controllers, an image, a nested component and a text
 * field, each looked up by position.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class HeroHeadNode : GComponent
	{
		public Controller selectStatus;
		public Controller teamStatic;
		public GImage selectIcon;
		public GComponent foremanNode;
		public GTextField teamLabel;

		public const string URL = "ui://i5c3g3lsmrfzadil6";

		public HeroHeadNode()
		{
		}

		public static HeroHeadNode CreateInstance()
		{
			return (HeroHeadNode)UIPackage.CreateObject("EducationUI", "HeroHeadNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			selectStatus = GetControllerAt(0);
			teamStatic = GetControllerAt(1);
			selectIcon = (GImage)GetChildAt(0);
			foremanNode = (GComponent)GetChildAt(1);
			// Child 2 is not bound, so the text field comes from index 3.
			teamLabel = (GTextField)GetChildAt(3);
		}
	}
}

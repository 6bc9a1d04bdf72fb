/*
 * A button for the ForemanHireButton package item. It exposes the loader at child 0 as its
 * background and a graph at child 1, bound after the base button setup.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class ForemanHireButton : GButton
	{
		public GLoader background;
		public GGraph guideTouchNode;

		public const string URL = "ui://i5c3g3lsc3tsadien";

		public ForemanHireButton()
		{
		}

		public static ForemanHireButton CreateInstance()
		{
			return (ForemanHireButton)UIPackage.CreateObject("EducationUI", "ForemanHireButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GLoader)GetChildAt(0);
			guideTouchNode = (GGraph)GetChildAt(1);
		}
	}
}

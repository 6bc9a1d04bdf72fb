/*
 * Binds the GetOreTipsNode package item: a controller, a label, two buttons, a list, a text field
 * and a group, each taken by its fixed position.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class GetOreTipsNode : GComponent
	{
		public Controller type;
		public GLabel commonNode;
		public GButton closeButton;
		public GButton okBtn;
		public GList tipsList;
		public GTextField timeLabel;
		public GGroup superTradeGroup;

		public const string URL = "ui://i5c3g3lsmsq8adihi";

		public GetOreTipsNode()
		{
		}

		public static GetOreTipsNode CreateInstance()
		{
			return (GetOreTipsNode)UIPackage.CreateObject("EducationUI", "GetOreTipsNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			type = GetControllerAt(0);
			commonNode = (GLabel)GetChildAt(0);
			closeButton = (GButton)GetChildAt(1);
			okBtn = (GButton)GetChildAt(2);
			tipsList = (GList)GetChildAt(3);
			// Child 4 has no field, so the text field and the group come from indices 5 and 6.
			timeLabel = (GTextField)GetChildAt(5);
			superTradeGroup = (GGroup)GetChildAt(6);
		}
	}
}

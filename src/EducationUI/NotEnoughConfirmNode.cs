/*
 * Typed FairyGUI binding for a confirm panel exposing its close button and item list.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class NotEnoughConfirmNode : GComponent
	{
		public GButton closeButton;

		public GList itemList;

		public const string URL = "ui://i5c3g3lspmp5adiiq";

		public NotEnoughConfirmNode()
		{
		}

		public static NotEnoughConfirmNode CreateInstance()
		{
			return (NotEnoughConfirmNode)UIPackage.CreateObject("EducationUI", "NotEnoughConfirmNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			closeButton = (GButton)GetChildAt(1);
			// Both are found by position past child 0, so children 1 and 2 must stay a button and
			// a list.
			itemList = (GList)GetChildAt(2);
		}
	}
}

/*
 * Typed FairyGUI button binding exposing two image children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class TrashCanButton : GButton
	{
		public GImage bg;

		public GImage trashCan;

		public const string URL = "ui://i5c3g3ls12h8dib0";

		public TrashCanButton()
		{
		}

		public static TrashCanButton CreateInstance()
		{
			return (TrashCanButton)UIPackage.CreateObject("EducationUI", "TrashCanButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			bg = (GImage)GetChildAt(0);
			// Both are images, so swapping children 0 and 1 in the editor swaps these fields
			// without a cast error.
			trashCan = (GImage)GetChildAt(1);
		}
	}
}

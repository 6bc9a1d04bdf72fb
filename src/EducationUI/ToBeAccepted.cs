/*
 * Typed FairyGUI binding exposing a background image and a title text field, with the same child
 * layout as SearchResults.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class ToBeAccepted : GComponent
	{
		public GImage background;

		public GTextField titleLabel;

		public const string URL = "ui://i5c3g3lsidc989";

		public ToBeAccepted()
		{
		}

		public static ToBeAccepted CreateInstance()
		{
			return (ToBeAccepted)UIPackage.CreateObject("EducationUI", "ToBeAccepted");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (GImage)GetChildAt(0);
			// Child 0 must be an image and child 1 a text field.
			titleLabel = (GTextField)GetChildAt(1);
		}
	}
}

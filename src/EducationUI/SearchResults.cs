/*
 * Typed FairyGUI binding exposing a background image and a title text field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class SearchResults : GComponent
	{
		public GImage background;

		public GTextField titleLabel;

		public const string URL = "ui://i5c3g3lsidc97x";

		public SearchResults()
		{
		}

		public static SearchResults CreateInstance()
		{
			return (SearchResults)UIPackage.CreateObject("EducationUI", "SearchResults");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (GImage)GetChildAt(0);
			// Children 0 and 1 must be an image and then a text field, or the casts throw.
			titleLabel = (GTextField)GetChildAt(1);
		}
	}
}

/*
 * Typed FairyGUI binding for the NoRequest component and its text field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class NoRequest : GComponent
	{
		public GTextField label;

		public const string URL = "ui://i5c3g3lsidc98d";

		public NoRequest()
		{
		}

		public static NoRequest CreateInstance()
		{
			return (NoRequest)UIPackage.CreateObject("EducationUI", "NoRequest");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// The base call must come first, since it builds the children this index lookup reads.
			label = (GTextField)GetChildAt(0);
		}
	}
}

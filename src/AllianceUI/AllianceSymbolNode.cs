/*
 * Holds the alliance symbol picker panel and binds its background, title, list and close button by
 * child index when built from the package. Child index 1 is not bound to a field, so the indices
 * must follow the package layout.
 */
using FairyGUI;

namespace AllianceUI
{
	public class AllianceSymbolNode : GComponent
	{
		public const string URL = "ui://r7qfpu7elw7h3";

		public GLabel background;

		public GTextField title;

		public GList list;

		public GButton closeButton;



		public AllianceSymbolNode()
		{
		}



		public new static AllianceSymbolNode CreateInstance()
		{
			return (AllianceSymbolNode)UIPackage.CreateObject("AllianceUI", "AllianceSymbolNode");
		}



		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.background = (GLabel)base.GetChildAt(0);
			this.title = (GTextField)base.GetChildAt(2);
			this.list = (GList)base.GetChildAt(3);
			this.closeButton = (GButton)base.GetChildAt(4);
		}
	}
}

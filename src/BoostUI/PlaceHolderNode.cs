/*
 * Wraps the BoostUI PlaceHolderNode component, which holds a single graph at child 0, exposed as
 * empty.
 */
namespace BoostUI
{
	public class PlaceHolderNode : FairyGUI.GComponent
	{
		public FairyGUI.GGraph empty;
		public const string URL = "ui://i66vpns0kwbx3w";

		public PlaceHolderNode()
		{
		}

		public static PlaceHolderNode CreateInstance()
		{
			return (PlaceHolderNode)FairyGUI.UIPackage.CreateObject("BoostUI", "PlaceHolderNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			empty = (FairyGUI.GGraph)this.GetChildAt(0);
		}
	}
}

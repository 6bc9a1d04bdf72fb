namespace PVEUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	/// <summary>
	/// Types the PVE introduction dialog, binding a label background, a close button and a group
	/// found at child index 8.
	/// </summary>
	public class PVEIntroduceNode : GComponent
	{
		public GLabel background;
		public GButton closeButton;
		public GGroup mainGroup;
		public const string URL = "ui://m8hjm7w9evchw";

		public static PVEIntroduceNode CreateInstance()
		{
			return (PVEIntroduceNode)UIPackage.CreateObject("PVEUI", "PVEIntroduceNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GLabel)GetChildAt(0);
			closeButton = (GButton)GetChildAt(1);
			// Children 2 to 7 are not bound, and index 8 must remain a GGroup in the package.
			mainGroup = (GGroup)GetChildAt(8);
		}
	}
}

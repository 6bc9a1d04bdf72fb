/*
 * Types the MantoRewardUI claim widget, binding one controller, a background, a label and a button
 * once the base class is built.
 */
namespace MantoRewardUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class MantoRewardBtn : GComponent
	{
		public Controller status;
		public GImage bg;
		public GTextField claimLabel;
		/// <summary>
		/// The class derives from GComponent, not GButton, so the clickable part is this nested
		/// getBtn.
		/// </summary>
		public GButton getBtn;
		public const string URL = "ui://m035lfwasgs15";

		public static MantoRewardBtn CreateInstance()
		{
			return (MantoRewardBtn)UIPackage.CreateObject("MantoRewardUI", "MantoRewardBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			claimLabel = (GTextField)GetChildAt(1);
			getBtn = (GButton)GetChildAt(2);
		}
	}
}

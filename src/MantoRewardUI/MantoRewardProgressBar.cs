/*
 * Types the reward progress item, binding a GProgressBar at child 0 and a count text at child 1.
 */
namespace MantoRewardUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class MantoRewardProgressBar : GComponent
	{
		public GProgressBar progressBar;
		public GTextField countLabel;
		public const string URL = "ui://m035lfwasgs14";

		public static MantoRewardProgressBar CreateInstance()
		{
			return (MantoRewardProgressBar)UIPackage.CreateObject("MantoRewardUI", "MantoRewardProgressBar");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			progressBar = (GProgressBar)GetChildAt(0);
			countLabel = (GTextField)GetChildAt(1);
		}
	}
}

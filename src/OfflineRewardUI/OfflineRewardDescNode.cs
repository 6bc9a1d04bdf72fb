/*
 * Types the offline reward description block. It binds the first controller, a background and
 * three text fields in display order once the base class has built them.
 */
namespace OfflineRewardUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class OfflineRewardDescNode : GComponent
	{
		public Controller status;
		public GImage bg;
		public GTextField timeLabel;
		public GTextField descLabel;
		public GTextField thanksLabel;
		public const string URL = "ui://3ziko0axicjh9";

		public static OfflineRewardDescNode CreateInstance()
		{
			return (OfflineRewardDescNode)UIPackage.CreateObject("OfflineRewardUI", "OfflineRewardDescNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			// Indices 1 to 3 must stay text fields in the package, or the casts throw
			// InvalidCastException.
			timeLabel = (GTextField)GetChildAt(1);
			descLabel = (GTextField)GetChildAt(2);
			thanksLabel = (GTextField)GetChildAt(3);
		}
	}
}

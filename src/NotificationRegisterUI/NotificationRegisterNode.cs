/*
 * Types the notification register dialog, binding five children in display order once the base
 * class has built them.
 */
namespace NotificationRegisterUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class NotificationRegisterNode : GComponent
	{
		public GLabel background;
		public GButton closeButton;
		public GImage showImage;
		public GTextField descLabel;
		public GButton confirmButton;
		public const string URL = "ui://civissr1hmxb1";

		public static NotificationRegisterNode CreateInstance()
		{
			return (NotificationRegisterNode)UIPackage.CreateObject("NotificationRegisterUI", "NotificationRegisterNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is cast to GLabel, so the background must be a label component. Children 1
			// and 4 must be buttons.
			background = (GLabel)GetChildAt(0);
			closeButton = (GButton)GetChildAt(1);
			showImage = (GImage)GetChildAt(2);
			descLabel = (GTextField)GetChildAt(3);
			confirmButton = (GButton)GetChildAt(4);
		}
	}
}

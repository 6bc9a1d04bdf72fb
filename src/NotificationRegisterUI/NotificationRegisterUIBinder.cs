using FairyGUI;

namespace NotificationRegisterUI
{
	/// <summary>
	/// Registers NotificationRegisterNode for its URL, before it is created.
	/// </summary>
	public class NotificationRegisterUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(NotificationRegisterNode.URL, typeof(NotificationRegisterNode));
		}
	}
}

/*
 * Wraps the ButtonUI AdBtn button, exposing its status controller, a Btn_C7 background, loading
 * image, text and group, and a VIP skip label.
 */
namespace ButtonUI
{
	public class AdBtn : FairyGUI.GButton
	{
		public FairyGUI.Controller status;
		public Btn_C7 bg;
		public FairyGUI.GImage loadingBg;
		public FairyGUI.GTextField loadingText;
		public FairyGUI.GGroup loadingGroup;
		public FairyGUI.GTextField vipSkipDescLabel;
		public const string URL = "ui://1urp4ybgm7tva3y";

		public AdBtn()
		{
		}

		public static AdBtn CreateInstance()
		{
			return (AdBtn)FairyGUI.UIPackage.CreateObject("ButtonUI", "AdBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = this.GetControllerAt(0);
			// bg is cast to Btn_C7, so that type must be registered for its URL before this button
			// is created. Children 1 to 4 get no field.
			bg = (Btn_C7)this.GetChildAt(0);
			loadingBg = (FairyGUI.GImage)this.GetChildAt(5);
			loadingText = (FairyGUI.GTextField)this.GetChildAt(6);
			loadingGroup = (FairyGUI.GGroup)this.GetChildAt(7);
			vipSkipDescLabel = (FairyGUI.GTextField)this.GetChildAt(8);
		}
	}
}

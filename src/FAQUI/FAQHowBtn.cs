  /*
   * Button for one FAQ category. Reload stores the category config and draws it: it shows the
   * localized title, picks the icon page from the config's Type, hides the button when NeedHide is
   * set and uses a smaller title font for French and German. ConstructFromXML binds the
   * controllers and children by index, so their order must match the published component.
   */
  using UnityEngine;
  using FairyGUI;
using CommonUI;
using EducationUI;

namespace FAQUI
{
	public class FAQHowBtn : GButton
	{
		public SuperclassConfig SuperclassConfig;
		public Controller hadIcon;
		public Controller iconStatus;
		public GImage bg;
		public GLoader iconNode;
		public GTextField titleLabel;
		public GTextField titleMidLabel;

		public const string URL = "ui://grerymk0gh7nu";

		public static FAQHowBtn CreateInstance()
		{
			return (FAQHowBtn)UIPackage.CreateObject("FAQUI", "FAQHowBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			hadIcon = this.GetControllerAt(0);
			iconStatus = this.GetControllerAt(1);
			bg = (GImage)this.GetChildAt(0);
			iconNode = (GLoader)this.GetChildAt(1);
			titleLabel = (GTextField)this.GetChildAt(2);
			titleMidLabel = (GTextField)this.GetChildAt(3);
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}
		
		public override void Dispose ()
		{
			base.Dispose ();
		}
		void Awake ()
		{
		}

		public void Reload(SuperclassConfig config)
		{
			SuperclassConfig = config;
			this.titleLabel.text = Common.LocalizedStringForKey(config.Title);
			this.iconStatus.selectedPage = config.Type;
			this.visible = !config.NeedHide;
			// The format is copied out, resized (50 for fr or de, 70 otherwise) and written back
			// so the label applies the new size.
			TextFormat textFormat = titleLabel.textFormat;
			if(Common.GetCurrentLanguage() == "fr" || Common.GetCurrentLanguage() == "de") {
				textFormat.size = 50;	
			} else {
				textFormat.size = 70;	
			}
			titleLabel.textFormat = textFormat;
		}
	}
}

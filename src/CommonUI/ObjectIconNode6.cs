/*
 * Shows an object reward as an icon with a localized title and a count. It is the same as
 * `ObjectIconNode5` but has no animations and does not set a title font size. `reload` picks the
 * `type` controller page from the object config, fills the labels and forwards the key and count
 * to the reward cell.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class ObjectIconNode6 : GLabel {
		public ObjectConfig objConfig;
		public Controller type;
		public CommonRewardCellNode resourceNode;
		public FairyGUI.GTextField countLabel;
		public const string URL = "ui://qplaitbvn4uqtae9";
		
		public void reload(ObjectKeyCount keyCount) {
			ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
			this.objConfig = config;
			// The page name must match the config's `Type` string exactly.
			this.type.selectedPage = config.Type;
			this.countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), ObjectConvert.toMPString(keyCount.Count));
			this.title = Common.LocalizedStringForKey(config.Title);
			this.resourceNode.reload(keyCount, false);
			FairyGUI.GTextField textField = this.GetTextField();
			// Multi-line, height-growing title by default; for the two listed language codes it
			// becomes single-line and shrinks to fit.
			textField.autoSize = AutoSizeType.Height;
			textField.singleLine = false;
			if (((Common.GetCurrentLanguage() == "de") 
						|| (Common.GetCurrentLanguage() == "fr"))) {
				textField.autoSize = AutoSizeType.Shrink;
				textField.singleLine = true;
				this.countLabel.text = this.countLabel.text;
			}
		}
		
		public static ObjectIconNode6 CreateInstance() {
			return ((ObjectIconNode6)(UIPackage.CreateObject("CommonUI", "ObjectIconNode6")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			// Bound by child index; a reordered package layout breaks these casts.
			this.type = this.GetControllerAt(0);
			this.resourceNode = ((CommonRewardCellNode)(this.GetChildAt(1)));
			this.countLabel = ((FairyGUI.GTextField)(this.GetChildAt(2)));
		}
	}
}

/*
 * Shows an object reward as an icon with a localized title and an "X"-style count. `reload` looks
 * up the object's config by key, switches the `type` controller to the config's type, and passes
 * the key and count on to the embedded reward cell. The "foreman" type also gets two looping Spine
 * animations. Those animations are created in `Awake`, which runs right after the component is
 * built from the package.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	using Spine.Unity;
	
	public partial class ObjectIconNode5 : GLabel {
		public ObjectConfig objConfig;
		public Controller type;
		public FairyGUI.GGraph foremanDownGraph;
		public CommonRewardCellNode resourceNode;
		public FairyGUI.GGraph foremanUpGraph;
		public FairyGUI.GTextField countLabel;
		public const string URL = "ui://qplaitbvdghgtae7";
		
		SkeletonAnimation _reward1UpSa;
		
		SkeletonAnimation _reward1DownSa;
		
		/// <summary>
		/// `base.ConstructFromResource` builds the children and runs `ConstructFromXML`, so both
		/// foreman graphs are bound before `Awake` attaches animations to them.
		/// </summary>
		public override void ConstructFromResource() {
			base.ConstructFromResource();
			Awake();
		}
		
		private void Awake() {
			this._reward1UpSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1, this.foremanUpGraph);
			this._reward1DownSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1, this.foremanDownGraph);
			// The down animation's graph is scaled to 0.6 around its centre; the up graph keeps
			// full size.
			this.foremanDownGraph.SetPivot(0.5f, 0.5f);
			this.foremanDownGraph.SetScale(0.6f, 0.6f);
		}
		
		public void reload(ObjectKeyCount keyCount) {
			ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
			this.objConfig = config;
			// The controller page is chosen by the config's `Type` string, so each object type
			// needs a page with that exact name.
			this.type.selectedPage = config.Type;
			// The count is inserted into the localized "X{0}" template after
			// `ObjectConvert.toMPString` has formatted it.
			this.countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), ObjectConvert.toMPString(keyCount.Count));
			this.title = Common.LocalizedStringForKey(config.Title);
			// Only the "foreman" type starts animations: both loop on track 0, "up" on the upper
			// graph and "down2" on the lower one.
			if ((config.Type == "foreman")) {
				this._reward1UpSa.setAnimationForTrack(0, "up", true, 0);
				this._reward1DownSa.setAnimationForTrack(0, "down2", true, 0);
			}
			this.resourceNode.reload(keyCount, false);
			FairyGUI.GTextField textField = this.GetTextField();
			// By default the title wraps over several lines and grows in height, at font size 60.
			textField.autoSize = AutoSizeType.Height;
			textField.singleLine = false;
			this.titleFontSize = 60;
			// For these two language codes the title switches to one line that shrinks to fit, at
			// font size 55.
			if (((Common.GetCurrentLanguage() == "de") 
						|| (Common.GetCurrentLanguage() == "fr"))) {
				textField.autoSize = AutoSizeType.Shrink;
				textField.singleLine = true;
				this.titleFontSize = 55;
				this.countLabel.text = this.countLabel.text;
			}
		}
		
		public static ObjectIconNode5 CreateInstance() {
			return ((ObjectIconNode5)(UIPackage.CreateObject("CommonUI", "ObjectIconNode5")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			// Children are bound by index, so moving items in the package layout breaks these
			// casts; child 4 is not bound.
			this.type = this.GetControllerAt(0);
			this.foremanDownGraph = ((FairyGUI.GGraph)(this.GetChildAt(1)));
			this.resourceNode = ((CommonRewardCellNode)(this.GetChildAt(2)));
			this.foremanUpGraph = ((FairyGUI.GGraph)(this.GetChildAt(3)));
			this.countLabel = ((FairyGUI.GTextField)(this.GetChildAt(5)));
		}
	}
}

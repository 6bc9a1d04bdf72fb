/*
 * Shows an object's icon and count without a title. `reload` keeps the raw key/count pair, where
 * the sibling icon nodes keep the config instead. It then selects the controller page by object
 * type and forwards the pair to the reward cell.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class ObjectIconNode7 : GLabel {
		public ObjectKeyCount objKeyCount;
		public Controller type;
		public CommonRewardCellNode resourceNode;
		public FairyGUI.GTextField countLabel;
		public const string URL = "ui://qplaitbvupq0taed";
		
		public void reload(ObjectKeyCount keyCount) {
			// The pair is stored before the config lookup, so it is kept even if that lookup
			// fails.
			this.objKeyCount = keyCount;
			ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
			this.type.selectedPage = config.Type;
			// The count is formatted by `toMPString` and inserted into the localized "X{0}"
			// template.
			this.countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), ObjectConvert.toMPString(keyCount.Count));
			this.resourceNode.reload(keyCount, false);
		}
		
		public static ObjectIconNode7 CreateInstance() {
			return ((ObjectIconNode7)(UIPackage.CreateObject("CommonUI", "ObjectIconNode7")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.type = this.GetControllerAt(0);
			this.resourceNode = ((CommonRewardCellNode)(this.GetChildAt(1)));
			this.countLabel = ((FairyGUI.GTextField)(this.GetChildAt(2)));
		}
	}
}

/*
 * A button-based cell that binds a background, an icon loader, a star grade node and a count text.
 * It sets none of their content; other code fills them through these fields.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class PropCellNode : GButton {
		public FairyGUI.GImage bg;
		public FairyGUI.GLoader propIcon;
		public StarGradeNode starNode;
		public FairyGUI.GTextField count;
		public const string URL = "ui://qplaitbv7r2ztaah";
		
		public static PropCellNode CreateInstance() {
			return ((PropCellNode)(UIPackage.CreateObject("CommonUI", "PropCellNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			// Children are bound by fixed index from 0 to 3, in that order.
			this.bg = ((FairyGUI.GImage)(this.GetChildAt(0)));
			this.propIcon = ((FairyGUI.GLoader)(this.GetChildAt(1)));
			this.starNode = ((StarGradeNode)(this.GetChildAt(2)));
			this.count = ((FairyGUI.GTextField)(this.GetChildAt(3)));
		}
	}
}

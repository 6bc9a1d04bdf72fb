/*
 * Shows a star range by switching the `status` controller to a named page. The eight star images
 * are bound but are never changed here, so what appears depends only on the page chosen in
 * `Reload`.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class PackageStarRangeNode : GComponent {
		public Controller status;
		public FairyGUI.GImage star8;
		public FairyGUI.GImage star7;
		public FairyGUI.GImage star6;
		public FairyGUI.GImage star5;
		public FairyGUI.GImage star4;
		public FairyGUI.GImage star3;
		public FairyGUI.GImage star2;
		public FairyGUI.GImage star1;
		public const string URL = "ui://qplaitbv9v2ctaea";
		
		public void Reload(string key) {
			// The key is used directly as the page name, so callers must pass a name that exists
			// in the controller.
			this.status.selectedPage = key;
		}
		
		public static PackageStarRangeNode CreateInstance() {
			return ((PackageStarRangeNode)(UIPackage.CreateObject("CommonUI", "PackageStarRangeNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.status = this.GetControllerAt(0);
			// The indices run in reverse: `star8` is child 0 and `star1` is child 7.
			this.star8 = ((FairyGUI.GImage)(this.GetChildAt(0)));
			this.star7 = ((FairyGUI.GImage)(this.GetChildAt(1)));
			this.star6 = ((FairyGUI.GImage)(this.GetChildAt(2)));
			this.star5 = ((FairyGUI.GImage)(this.GetChildAt(3)));
			this.star4 = ((FairyGUI.GImage)(this.GetChildAt(4)));
			this.star3 = ((FairyGUI.GImage)(this.GetChildAt(5)));
			this.star2 = ((FairyGUI.GImage)(this.GetChildAt(6)));
			this.star1 = ((FairyGUI.GImage)(this.GetChildAt(7)));
		}
	}
}

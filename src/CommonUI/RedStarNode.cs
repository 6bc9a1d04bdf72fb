/*
 * Wraps a movie clip bound from child 0. The construction and disposal hooks are called but are
 * empty, so the clip plays as the package defines it.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class RedStarNode : GComponent {
		public FairyGUI.GMovieClip bg;
		public const string URL = "ui://qplaitbvrawytae5";
		
		public override void ConstructFromResource() {
			base.ConstructFromResource();
			awake();
		}
		
		private void awake() {
		}
		
		public override void Dispose() {
			onDestroy();
			base.Dispose();
		}
		
		private void onDestroy() {
		}
		
		public static RedStarNode CreateInstance() {
			return ((RedStarNode)(UIPackage.CreateObject("CommonUI", "RedStarNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			// The clip is bound by index; the package must keep it as child 0.
			this.bg = ((FairyGUI.GMovieClip)(this.GetChildAt(0)));
		}
	}
}

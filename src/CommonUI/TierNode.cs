/*
 * One tier marker with a Spine effect. `reload` switches the marker between the "normal" and
 * "empty" pages by comparing its index to the current tier. `playEffect` plays the effect once and
 * returns the value from `setAnimation`, which callers can use to time what follows.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	using Spine;
	using Spine.Unity;
	
	public partial class TierNode : GComponent {
		
		public Controller status;
		
		public FairyGUI.GGraph saGraph;
		
		public const string URL = "ui://qplaitbvna1htadb";
		
		SkeletonAnimation _sa;
		
		public override void ConstructFromResource() {
			base.ConstructFromResource();
			awake();
		}
		
		public override void Dispose() {
			onDestroy();
			base.Dispose();
		}
		
		private void onDestroy() {
			this._sa = null;
		}
		
		private void awake() {
			// The skeleton is attached to `saGraph` once, at construction; `playEffect` reuses it.
			this._sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_280", 2, this.saGraph);
		}
		
		public void reload(int index, int currentTier) {
			// Example: with `currentTier` 3, indices 0, 1 and 2 are "normal" and indices 3 and
			// above are "empty".
			this.status.selectedPage = ((index >= currentTier) 
						? "empty" 
						: "normal");
		}
		
		public float playEffect() {
			// Plays "ui1" without looping; calling this again restarts the animation.
			return this._sa.setAnimation("ui1", false);
		}
		
		public static TierNode CreateInstance() {
			return ((TierNode)(UIPackage.CreateObject("CommonUI", "TierNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.status = this.GetControllerAt(0);
			this.saGraph = ((FairyGUI.GGraph)(this.GetChildAt(2)));
		}
	}
}

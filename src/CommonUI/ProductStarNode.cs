/*
 * Shows two rows of stars, a minimum and a maximum count, as two lists. `Awake` installs the item
 * renderers once the children are bound. `reload` then sets how many items each list has and
 * resizes each list to fit them. The renderers do nothing, so every star keeps its look from the
 * template.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class ProductStarNode : GComponent {
		
		public Controller hasBg;
		
		public GList minStarList;
		
		public GList maxStarList;
		
		public const string URL = "ui://qplaitbvz1fqtaba";
		
		public override void ConstructFromResource() {
			base.ConstructFromResource();
			Awake();
		}
		
		private void Awake() {
			// The renderers have to be set before the first `reload`, because setting `numItems`
			// calls the renderer for each item.
			this.minStarList.itemRenderer = (minRenderer);
			this.maxStarList.itemRenderer = (maxRenderer);
		}
		
		public void reload(int min, int max) {
			// Example: `reload(2, 5)` gives 2 items in the min list and 5 in the max list, and
			// each list is resized to show exactly that many. A count of 0 empties that list.
			this.minStarList.numItems = min;
			this.minStarList.ResizeToFit(min);
			this.maxStarList.numItems = max;
			this.maxStarList.ResizeToFit(max);
		}
		
		private void minRenderer(int index, GObject item) {
		}
		
		private void maxRenderer(int index, GObject item) {
		}
		
		public static ProductStarNode CreateInstance() {
			return ((ProductStarNode)(UIPackage.CreateObject("CommonUI", "ProductStarNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			// The `hasBg` controller is bound but not changed here; children 0 and 1 are not
			// bound.
			this.hasBg = this.GetControllerAt(0);
			this.minStarList = ((GList)(this.GetChildAt(2)));
			this.maxStarList = ((GList)(this.GetChildAt(3)));
		}
	}
}

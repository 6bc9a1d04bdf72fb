/*
 * Holds an object's icon loader and a speed-up props icon, and carries an `ObjectConfig` in
 * `objectData`. Nothing here sets `objectData` or fills the children. The `Awake` and `OnDestroy`
 * hooks are called from construction and disposal but are empty.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class ObjectNode : GComponent {
		
		public FairyGUI.GLoader node;
		
		public SpeedUpPropsIconNode speedUpPropsNode;
		
		public const string URL = "ui://qplaitbvf5gjta7p";
		
		public ObjectConfig objectData {
			get;
			set;
		}
		
		public override void ConstructFromResource() {
			base.ConstructFromResource();
			Awake();
		}
		
		public override void Dispose() {
			OnDestroy();
			base.Dispose();
		}
		
		private void Awake() {
        }
		
		private void OnDestroy() {
		}
		
		public static ObjectNode CreateInstance() {
			return ((ObjectNode)(UIPackage.CreateObject("CommonUI", "ObjectNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			// Bound by child index: the loader is child 0 and the speed-up props icon is child 1.
			this.node = ((FairyGUI.GLoader)(this.GetChildAt(0)));
			this.speedUpPropsNode = ((SpeedUpPropsIconNode)(this.GetChildAt(1)));
		}
	}
}

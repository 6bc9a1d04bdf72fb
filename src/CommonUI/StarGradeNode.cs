/*
 * Shows a star grade with one of two lists. Grades of 6 or more select the "redStar" page and fill
 * the red list; lower grades select "none" and fill the normal list. The other list keeps whatever
 * count it had before.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class StarGradeNode : GComponent {
		
		public Controller status;
		
		public GList list;
		
		public GList redlist;
		
		public const string URL = "ui://qplaitbvjbtj1s";
		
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
		
		public void reload(int grade) {
			// Example: grade 7 selects "redStar" and gives the red list 7 − 5 = 2 items; grade 4
			// selects "none" and gives the normal list 4 items.
			this.status.selectedPage = ((grade >= 6) 
						? "redStar" 
						: "none");
			// The branch reads back the selected page rather than the grade, so it relies on the
			// controller having a page named "redStar".
			if ((this.status.selectedPage == "redStar")) {
				this.redlist.numItems = (grade - 5);
			}
			else {
				this.list.numItems = grade;
			}
		}
		
		public static StarGradeNode CreateInstance() {
			return ((StarGradeNode)(UIPackage.CreateObject("CommonUI", "StarGradeNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.status = this.GetControllerAt(0);
			this.list = ((GList)(this.GetChildAt(0)));
			this.redlist = ((GList)(this.GetChildAt(1)));
		}
	}
}

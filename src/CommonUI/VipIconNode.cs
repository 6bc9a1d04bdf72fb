/*
 * Shows a VIP level number and picks one of five background pages from level thresholds. The
 * thresholds come from the shared `VipSpecialLevel` config under the keys "2" to "5". The
 * `vipLevelIcon` loader is bound but not set here.
 */
namespace CommonUI {
	using System.Collections.Generic;
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class VipIconNode : GButton {
		public Controller status;
		public GLoader vipLevelIcon;
		public FairyGUI.GTextField levelLabel;
		public const string URL = "ui://qplaitbvbfdstaci";
		
		public void reload(int level) {
			Dictionary<string, object> dictionary = ConfigHandler<CommonDataHandler>.Instance.VipSpecialLevel;
			string str = string.Empty;
			// A missing threshold key reads as 0. Example: with thresholds 5, 10, 15 and 20, level
			// 3 gives "bg1", level 12 gives "bg3" and level 25 gives "bg5".
			if ((level < DictionaryConvert.intValue(dictionary, "2", 0))) {
				str = "bg1";
			}
			else if (((level >= DictionaryConvert.intValue(dictionary, "2", 0)) 
						&& (level < DictionaryConvert.intValue(dictionary, "3", 0)))) {
				str = "bg2";
			}
			else if (((level >= DictionaryConvert.intValue(dictionary, "3", 0)) 
						&& (level < DictionaryConvert.intValue(dictionary, "4", 0)))) {
				str = "bg3";
			}
			else if (((level >= DictionaryConvert.intValue(dictionary, "4", 0)) 
						&& (level < DictionaryConvert.intValue(dictionary, "5", 0)))) {
				str = "bg4";
			}
			else {
				str = "bg5";
			}
			this.status.selectedPage = str;
			this.levelLabel.text = ObjectConvert.toString(level);
		}
		
		public static VipIconNode CreateInstance() {
			return ((VipIconNode)(UIPackage.CreateObject("CommonUI", "VipIconNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.status = this.GetControllerAt(0);
			this.vipLevelIcon = ((GLoader)(this.GetChildAt(0)));
			this.levelLabel = ((FairyGUI.GTextField)(this.GetChildAt(1)));
		}
	}
}

/*
 * A generated FairyGUI component with three text fields, bound by child index when built from XML,
 * which setPostersWords fills with the same string.
 */
using play.game.config;
using UnityEngine;
using FairyGUI;

namespace ShareUI {
    //
    // 自动代码, 不需手动修改
    //
    public class PostersWordsNode : GComponent {
		public GTextField descLabel1;
		public GTextField descLabel2;
		public GTextField descLabel3;
			
		public const string URL = "ui://1n3opahkq1wb3";

		public PostersWordsNode() {
		}

        public void setPostersWords(string desc) {
            descLabel1.text = desc;
            descLabel2.text = desc;
            descLabel3.text = desc;
        }

        public static PostersWordsNode CreateInstance() {
   			return (PostersWordsNode) UIPackage.CreateObject("ShareUI", "PostersWordsNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			// Children 0 to 2 must be text fields in the package layout, or these casts throw.
			descLabel1 = (GTextField) GetChildAt(0);
			descLabel2 = (GTextField) GetChildAt(1);
			descLabel3 = (GTextField) GetChildAt(2);
		}
	}
}

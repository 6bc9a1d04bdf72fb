using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x020001B1 RID: 433
	public class PromoteTitleNode : GComponent
	{
		// Token: 0x06001003 RID: 4099 RVA: 0x0003B621 File Offset: 0x00039821
		public static PromoteTitleNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (PromoteTitleNode)UIPackage.CreateObject("CowboyPackUI", "PromoteTitleNode");
		}

		// Token: 0x06001004 RID: 4100 RVA: 0x0003B642 File Offset: 0x00039842
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Controller 0 sits beside the two tab buttons; child order fixes which tab is which.
			this.status = base.GetControllerAt(0);
			this.cowboyTab = (GButton)base.GetChildAt(0);
			this.eggTab = (GButton)base.GetChildAt(1);
		}

		// Token: 0x04000C8C RID: 3212
		public Controller status;

		// Token: 0x04000C8D RID: 3213
		public GButton cowboyTab;

		// Token: 0x04000C8E RID: 3214
		public GButton eggTab;

		// Token: 0x04000C8F RID: 3215
		public const string URL = "ui://gb6c1bmsmyae1m";
	}
}

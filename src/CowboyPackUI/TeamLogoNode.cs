using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x020001BE RID: 446
	public class TeamLogoNode : GComponent
	{
		// Token: 0x0600101C RID: 4124 RVA: 0x0003B878 File Offset: 0x00039A78
		public static TeamLogoNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (TeamLogoNode)UIPackage.CreateObject("CowboyPackUI", "TeamLogoNode");
		}

		// Token: 0x0600101D RID: 4125 RVA: 0x0003B899 File Offset: 0x00039A99
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Same two-image layout as MiningLogoNode, but bound to its own item.
			this.bg = (GImage)base.GetChildAt(0);
			this.logo = (GImage)base.GetChildAt(1);
		}

		// Token: 0x04000CB2 RID: 3250
		public GImage bg;

		// Token: 0x04000CB3 RID: 3251
		public GImage logo;

		// Token: 0x04000CB4 RID: 3252
		public const string URL = "ui://gb6c1bmsmyae1g";
	}
}

using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x0200016C RID: 364
	public class BuyPackageConfirmBtn : GButton
	{
		// Token: 0x06000F34 RID: 3892 RVA: 0x00058C8E File Offset: 0x00056E8E
		public static BuyPackageConfirmBtn CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (BuyPackageConfirmBtn)UIPackage.CreateObject("CowboyPackUI", "BuyPackageConfirmBtn");
		}

		// Token: 0x06000F35 RID: 3893 RVA: 0x00034E49 File Offset: 0x00033049
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Child order in the layout must stay image, text, loader, text, or these casts throw.
			this.bg = (GImage)base.GetChildAt(0);
			this.label = (GTextField)base.GetChildAt(1);
			this.costIcon = (GLoader)base.GetChildAt(2);
			this.costCount = (GTextField)base.GetChildAt(3);
		}

		// Token: 0x04000AF7 RID: 2807
		public GImage bg;

		// Token: 0x04000AF8 RID: 2808
		public GTextField label;

		// Token: 0x04000AF9 RID: 2809
		public GLoader costIcon;

		// Token: 0x04000AFA RID: 2810
		public GTextField costCount;

		// Token: 0x04000AFB RID: 2811
		public const string URL = "ui://gb6c1bmsdw85t";
	}
}

using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x0200017B RID: 379
	public class CowboyPromoteButton : GButton
	{
		// Token: 0x06000F58 RID: 3928 RVA: 0x00059302 File Offset: 0x00057502
		public static CowboyPromoteButton CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (CowboyPromoteButton)UIPackage.CreateObject("CowboyPackUI", "CowboyPromoteButton");
		}

		// Token: 0x06000F59 RID: 3929 RVA: 0x00037A88 File Offset: 0x00035C88
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Controller 0 and children 0 and 1 are not bound here; they may be inherited from the
			// button base.
			this.status = base.GetControllerAt(1);
			this.resourceEnough = base.GetControllerAt(2);
			this.colorStatus = base.GetControllerAt(3);
			this.dollarCount = (GTextField)base.GetChildAt(2);
			this.resourcesIcon = (GLoader)base.GetChildAt(3);
		}

		// Token: 0x04000B4F RID: 2895
		public Controller status;

		// Token: 0x04000B50 RID: 2896
		public Controller resourceEnough;

		// Token: 0x04000B51 RID: 2897
		public Controller colorStatus;

		// Token: 0x04000B52 RID: 2898
		public GTextField dollarCount;

		// Token: 0x04000B53 RID: 2899
		public GLoader resourcesIcon;

		// Token: 0x04000B54 RID: 2900
		public const string URL = "ui://gb6c1bmshhwr3a";
	}
}

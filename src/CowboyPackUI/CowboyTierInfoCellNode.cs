using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x02000186 RID: 390
	public class CowboyTierInfoCellNode : GComponent
	{
		// Token: 0x06000F66 RID: 3942 RVA: 0x0005955A File Offset: 0x0005775A
		public static CowboyTierInfoCellNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (CowboyTierInfoCellNode)UIPackage.CreateObject("CowboyPackUI", "CowboyTierInfoCellNode");
		}

		// Token: 0x06000F67 RID: 3943 RVA: 0x00037EC0 File Offset: 0x000360C0
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			this.background = (GLabel)base.GetChildAt(0);
			this.confirmButton = (GButton)base.GetChildAt(1);
			this.materialNameLabel = (GTextField)base.GetChildAt(2);
			this.materialNode = (GLabel)base.GetChildAt(3);
			this.infoLabel1 = (GTextField)base.GetChildAt(4);
			// Index 7 follows unbound children 5 and 6, so its position depends on them staying in
			// place.
			this.infoLabel2 = (GTextField)base.GetChildAt(7);
		}

		// Token: 0x04000B7F RID: 2943
		public Controller status;

		// Token: 0x04000B80 RID: 2944
		public GLabel background;

		// Token: 0x04000B81 RID: 2945
		public GButton confirmButton;

		// Token: 0x04000B82 RID: 2946
		public GTextField materialNameLabel;

		// Token: 0x04000B83 RID: 2947
		public GLabel materialNode;

		// Token: 0x04000B84 RID: 2948
		public GTextField infoLabel1;

		// Token: 0x04000B85 RID: 2949
		public GTextField infoLabel2;

		// Token: 0x04000B86 RID: 2950
		public const string URL = "ui://gb6c1bmsv9ul47";
	}
}

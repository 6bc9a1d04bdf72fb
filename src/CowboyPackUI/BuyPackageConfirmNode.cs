using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x0200016D RID: 365
	public class BuyPackageConfirmNode : GComponent
	{
		// Token: 0x06000F37 RID: 3895 RVA: 0x00058CBF File Offset: 0x00056EBF
		public static BuyPackageConfirmNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (BuyPackageConfirmNode)UIPackage.CreateObject("CowboyPackUI", "BuyPackageConfirmNode");
		}

		// Token: 0x06000F38 RID: 3896 RVA: 0x00034EC9 File Offset: 0x000330C9
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			this.commonAlertNode = (GLabel)base.GetChildAt(0);
			this.closeButton = (GButton)base.GetChildAt(1);
			// Children 2, 3 and 7 to 15 are left unbound; only the listed positions are read, so
			// layout edits must keep these exact indices.
			this.label = (GTextField)base.GetChildAt(4);
			this.tipsLabel = (GTextField)base.GetChildAt(5);
			// This cast needs the nested button's item also registered as BuyPackageConfirmBtn,
			// which the binder does.
			this.buyBtn = (BuyPackageConfirmBtn)base.GetChildAt(6);
			this.senior = (GGroup)base.GetChildAt(16);
			this.junior = (GGroup)base.GetChildAt(22);
		}

		// Token: 0x04000AFC RID: 2812
		public Controller status;

		// Token: 0x04000AFD RID: 2813
		public GLabel commonAlertNode;

		// Token: 0x04000AFE RID: 2814
		public GButton closeButton;

		// Token: 0x04000AFF RID: 2815
		public GTextField label;

		// Token: 0x04000B00 RID: 2816
		public GTextField tipsLabel;

		// Token: 0x04000B01 RID: 2817
		public BuyPackageConfirmBtn buyBtn;

		// Token: 0x04000B02 RID: 2818
		public GGroup senior;

		// Token: 0x04000B03 RID: 2819
		public GGroup junior;

		// Token: 0x04000B04 RID: 2820
		public const string URL = "ui://gb6c1bmsdw85s";
	}
}

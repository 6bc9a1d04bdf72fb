using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x02000190 RID: 400
	public class ExpBar : GProgressBar
	{
		// Token: 0x06000F7F RID: 3967 RVA: 0x00059677 File Offset: 0x00057877
		public static ExpBar CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (ExpBar)UIPackage.CreateObject("CowboyPackUI", "ExpBar");
		}

		// Token: 0x06000F80 RID: 3968 RVA: 0x000386FA File Offset: 0x000368FA
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// A second bar nested inside this one; children 0 and 2 are skipped.
			this.addExpBar = (GProgressBar)base.GetChildAt(1);
			this.titleLabel = (GTextField)base.GetChildAt(3);
		}

		// Token: 0x04000BBA RID: 3002
		public GProgressBar addExpBar;

		// Token: 0x04000BBB RID: 3003
		public GTextField titleLabel;

		// Token: 0x04000BBC RID: 3004
		public const string URL = "ui://gb6c1bmsmyae1k";
	}
}

using FairyGUI;
using UnityEngine;

namespace CowboyPieceUI
{
	// Token: 0x02000269 RID: 617
	public class CowboyDetailsBtn : GButton
	{
		// Token: 0x0600156C RID: 5484 RVA: 0x00047907 File Offset: 0x00045B07
		public static CowboyDetailsBtn CreateInstance()
		{
			// Creates the component from the CowboyPieceUI package, not CowboyPackUI; the cast
			// needs the piece binder to have run.
			return (CowboyDetailsBtn)UIPackage.CreateObject("CowboyPieceUI", "CowboyDetailsBtn");
		}

		// Token: 0x0600156D RID: 5485 RVA: 0x0004AE12 File Offset: 0x00049012
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Controller 0 is skipped, so these controllers start at index 1; adding or removing a
			// controller shifts every one of them.
			this.type = base.GetControllerAt(1);
			this.enoughStatus = base.GetControllerAt(2);
			this.resourcesStatus = base.GetControllerAt(3);
			// The six children are bound in plain layout order from 0 to 5.
			this.Bg = (GImage)base.GetChildAt(0);
			this.hireLabel = (GTextField)base.GetChildAt(1);
			this.detailsLabel = (GTextField)base.GetChildAt(2);
			this.goldIcon = (GImage)base.GetChildAt(3);
			this.countLabel = (GTextField)base.GetChildAt(4);
			this.nohireLabel = (GTextField)base.GetChildAt(5);
		}

		// Token: 0x04000F94 RID: 3988
		public Controller type;

		// Token: 0x04000F95 RID: 3989
		public Controller enoughStatus;

		// Token: 0x04000F96 RID: 3990
		public Controller resourcesStatus;

		// Token: 0x04000F97 RID: 3991
		public GImage Bg;

		// Token: 0x04000F98 RID: 3992
		public GTextField hireLabel;

		// Token: 0x04000F99 RID: 3993
		public GTextField detailsLabel;

		// Token: 0x04000F9A RID: 3994
		public GImage goldIcon;

		// Token: 0x04000F9B RID: 3995
		public GTextField countLabel;

		// Token: 0x04000F9C RID: 3996
		public GTextField nohireLabel;

		// Token: 0x04000F9D RID: 3997
		public const string URL = "ui://kwvzxlfc1203na";
	}
}

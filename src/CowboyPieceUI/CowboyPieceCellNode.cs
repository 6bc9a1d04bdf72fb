using FairyGUI;
using UnityEngine;

namespace CowboyPieceUI
{
	// Token: 0x0200026E RID: 622
	public class CowboyPieceCellNode : GLabel
	{
		// Token: 0x06001579 RID: 5497 RVA: 0x0004B150 File Offset: 0x00049350
		public static CowboyPieceCellNode CreateInstance()
		{
			// Cast depends on the piece binder mapping this item's URL to this class before
			// creation.
			return (CowboyPieceCellNode)UIPackage.CreateObject("CowboyPieceUI", "CowboyPieceCellNode");
		}

		// Token: 0x0600157A RID: 5498 RVA: 0x0004B173 File Offset: 0x00049373
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Child 1 is skipped between Bg and notFullBar, so both bars depend on its position.
			this.fullStatus = base.GetControllerAt(0);
			this.Bg = (GImage)base.GetChildAt(0);
			this.notFullBar = (GProgressBar)base.GetChildAt(2);
			this.fullBar = (GProgressBar)base.GetChildAt(3);
			this.progressLabel = (GTextField)base.GetChildAt(4);
			this.starNode = (GComponent)base.GetChildAt(5);
		}

		// Token: 0x04000FB7 RID: 4023
		public Controller fullStatus;

		// Token: 0x04000FB8 RID: 4024
		public GImage Bg;

		// Token: 0x04000FB9 RID: 4025
		public GProgressBar notFullBar;

		// Token: 0x04000FBA RID: 4026
		public GProgressBar fullBar;

		// Token: 0x04000FBB RID: 4027
		public GTextField progressLabel;

		// Token: 0x04000FBC RID: 4028
		public GComponent starNode;

		// Token: 0x04000FBD RID: 4029
		public const string URL = "ui://kwvzxlfc1203n7";
	}
}

using FairyGUI;
using UnityEngine;

namespace CowboyPieceUI
{
	// Token: 0x02000271 RID: 625
	public class CowboyPiecePopupNode : GComponent
	{
		// Token: 0x0600157E RID: 5502 RVA: 0x0004B24F File Offset: 0x0004944F
		public static CowboyPiecePopupNode CreateInstance()
		{
			// Cast depends on the piece binder mapping this item's URL to this class before
			// creation.
			return (CowboyPiecePopupNode)UIPackage.CreateObject("CowboyPieceUI", "CowboyPiecePopupNode");
		}

		// Token: 0x0600157F RID: 5503 RVA: 0x0004B270 File Offset: 0x00049470
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The child must be the item registered as CowboyPiecePack, or this cast throws.
			this.mainNode = (CowboyPiecePack)base.GetChildAt(0);
			this.closeButton = (GButton)base.GetChildAt(1);
		}

		// Token: 0x04000FC0 RID: 4032
		public CowboyPiecePack mainNode;

		// Token: 0x04000FC1 RID: 4033
		public GButton closeButton;

		// Token: 0x04000FC2 RID: 4034
		public const string URL = "ui://kwvzxlfcpkh0nc";
	}
}

/*
 * Maps the CowboyPieceUI package's item URLs to their classes; call before creating its items.
 */
using FairyGUI;
using UnityEngine;

namespace CowboyPieceUI
{
	// Token: 0x02000272 RID: 626
	public class CowboyPieceUIBinder
	{
		// Token: 0x06001580 RID: 5504 RVA: 0x0004B298 File Offset: 0x00049498
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(CowboyPieceCellNode.URL, typeof(CowboyPieceCellNode));
			// CowboyPiecePopupNode casts its first child to this type.
			UIObjectFactory.SetPackageItemExtension("ui://kwvzxlfc1203n9", typeof(CowboyPiecePack));
			UIObjectFactory.SetPackageItemExtension(CowboyDetailsBtn.URL, typeof(CowboyDetailsBtn));
			UIObjectFactory.SetPackageItemExtension(CowboyPiecePopupNode.URL, typeof(CowboyPiecePopupNode));
		}
	}
}

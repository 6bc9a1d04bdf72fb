using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x02000187 RID: 391
	public class CowboyTierInfoNode : GComponent
	{
		// Token: 0x06000F69 RID: 3945 RVA: 0x0005958B File Offset: 0x0005778B
		public static CowboyTierInfoNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (CowboyTierInfoNode)UIPackage.CreateObject("CowboyPackUI", "CowboyTierInfoNode");
		}

		// Token: 0x06000F6A RID: 3946 RVA: 0x00037F4A File Offset: 0x0003614A
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			// The child must be an instance of the item registered as CowboyTierInfoCellNode.
			this.cellNode = (CowboyTierInfoCellNode)base.GetChildAt(0);
		}

		// Token: 0x04000B87 RID: 2951
		public Controller status;

		// Token: 0x04000B88 RID: 2952
		public CowboyTierInfoCellNode cellNode;

		// Token: 0x04000B89 RID: 2953
		public const string URL = "ui://gb6c1bmskxl046";
	}
}

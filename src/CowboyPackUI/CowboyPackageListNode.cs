using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x02000173 RID: 371
	public class CowboyPackageListNode : GComponent
	{
		// Token: 0x06000F47 RID: 3911 RVA: 0x00058FC4 File Offset: 0x000571C4
		public static CowboyPackageListNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (CowboyPackageListNode)UIPackage.CreateObject("CowboyPackUI", "CowboyPackageListNode");
		}

		// Token: 0x06000F48 RID: 3912 RVA: 0x000353F6 File Offset: 0x000335F6
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			// All three slots cast to CowboyPackageBtn, so each child must be an instance of the
			// item the binder maps to that class.
			this.friendPackageNode = (CowboyPackageBtn)base.GetChildAt(0);
			this.juniorPackageNode = (CowboyPackageBtn)base.GetChildAt(1);
			this.seniorPackageNode = (CowboyPackageBtn)base.GetChildAt(2);
		}

		// Token: 0x04000B32 RID: 2866
		public Controller status;

		// Token: 0x04000B33 RID: 2867
		public CowboyPackageBtn friendPackageNode;

		// Token: 0x04000B34 RID: 2868
		public CowboyPackageBtn juniorPackageNode;

		// Token: 0x04000B35 RID: 2869
		public CowboyPackageBtn seniorPackageNode;

		// Token: 0x04000B36 RID: 2870
		public const string URL = "ui://gb6c1bmsouxzu";
	}
}

using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x02000191 RID: 401
	public class MiningLogoNode : GComponent
	{
		// Token: 0x06000F82 RID: 3970 RVA: 0x000596AA File Offset: 0x000578AA
		public static MiningLogoNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (MiningLogoNode)UIPackage.CreateObject("CowboyPackUI", "MiningLogoNode");
		}

		// Token: 0x06000F83 RID: 3971 RVA: 0x00038734 File Offset: 0x00036934
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Same two-image layout as TeamLogoNode, but bound to its own item.
			this.bg = (GImage)base.GetChildAt(0);
			this.logo = (GImage)base.GetChildAt(1);
		}

		// Token: 0x04000BBD RID: 3005
		public GImage bg;

		// Token: 0x04000BBE RID: 3006
		public GImage logo;

		// Token: 0x04000BBF RID: 3007
		public const string URL = "ui://gb6c1bmsmyae1h";
	}
}

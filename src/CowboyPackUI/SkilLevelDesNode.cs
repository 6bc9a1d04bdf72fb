using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x020001BB RID: 443
	public class SkilLevelDesNode : GComponent
	{
		// Token: 0x06001016 RID: 4118 RVA: 0x0003B801 File Offset: 0x00039A01
		public static SkilLevelDesNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (SkilLevelDesNode)UIPackage.CreateObject("CowboyPackUI", "SkilLevelDesNode");
		}

		// Token: 0x06001017 RID: 4119 RVA: 0x0003B822 File Offset: 0x00039A22
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			// Child 0 is not bound; the label sits at index 1.
			this.skillDescLabel = (GTextField)base.GetChildAt(1);
			this.animation = base.GetTransitionAt(0);
			this.skillAnimation = base.GetTransitionAt(1);
		}

		// Token: 0x04000C9E RID: 3230
		public Controller status;

		// Token: 0x04000C9F RID: 3231
		public GTextField skillDescLabel;

		// Token: 0x04000CA0 RID: 3232
		public Transition animation;

		// Token: 0x04000CA1 RID: 3233
		public Transition skillAnimation;

		// Token: 0x04000CA2 RID: 3234
		public const string URL = "ui://gb6c1bmshi3t2x";
	}
}

using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x020001B9 RID: 441
	public class SiphonRewardInfoNode : GComponent
	{
		// Token: 0x06001013 RID: 4115 RVA: 0x0003B78A File Offset: 0x0003998A
		public static SiphonRewardInfoNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (SiphonRewardInfoNode)UIPackage.CreateObject("CowboyPackUI", "SiphonRewardInfoNode");
		}

		// Token: 0x06001014 RID: 4116 RVA: 0x0003B7AB File Offset: 0x000399AB
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			this.background = (GLabel)base.GetChildAt(0);
			// The child must be a rich text field; a plain text field at this index fails the
			// cast.
			this.contentLabel = (GRichTextField)base.GetChildAt(1);
			this.confirmButton = (GButton)base.GetChildAt(2);
		}

		// Token: 0x04000C98 RID: 3224
		public Controller status;

		// Token: 0x04000C99 RID: 3225
		public GLabel background;

		// Token: 0x04000C9A RID: 3226
		public GRichTextField contentLabel;

		// Token: 0x04000C9B RID: 3227
		public GButton confirmButton;

		// Token: 0x04000C9C RID: 3228
		public const string URL = "ui://gb6c1bmsvyiy24m";
	}
}

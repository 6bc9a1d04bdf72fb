using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x020001AE RID: 430
	public class OpenPackageNode : GButton
	{
		// Token: 0x06000FFF RID: 4095 RVA: 0x0003B4D0 File Offset: 0x000396D0
		public static OpenPackageNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (OpenPackageNode)UIPackage.CreateObject("CowboyPackUI", "OpenPackageNode");
		}

		// Token: 0x06001000 RID: 4096 RVA: 0x0003B4EC File Offset: 0x000396EC
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			// Two controllers are bound here, at 0 and 1, unlike most screens with a single status
			// controller.
			this.type = base.GetControllerAt(1);
			this.tapBg = (GImage)base.GetChildAt(0);
			this.heroInfoNode = (GComponent)base.GetChildAt(1);
			this.effectGraph = (GGraph)base.GetChildAt(2);
			this.cowboyNameLabel = (GTextField)base.GetChildAt(3);
			this.cowboyIcon = (GLoader)base.GetChildAt(4);
			this.cowboyAniGraph = (GGraph)base.GetChildAt(5);
			this.starGraph = (GGraph)base.GetChildAt(6);
			// Indices 7 and 8 are skipped between starGraph and tipsLabel.
			this.tipsLabel = (GTextField)base.GetChildAt(9);
			this.packGroup = (GGroup)base.GetChildAt(10);
			this.levelNode = (GLabel)base.GetChildAt(11);
			this.openPackageBtn = (GButton)base.GetChildAt(12);
			this.closeButton = (GButton)base.GetChildAt(13);
			this.aniGraph = (GGraph)base.GetChildAt(14);
			this.shareBtn = (GButton)base.GetChildAt(15);
			this.confirmNode = (GComponent)base.GetChildAt(16);
			// Transition order in the layout decides which field gets which animation.
			this.t0 = base.GetTransitionAt(0);
			this.openedTra = base.GetTransitionAt(1);
		}

		// Token: 0x04000C78 RID: 3192
		public Controller status;

		// Token: 0x04000C79 RID: 3193
		public Controller type;

		// Token: 0x04000C7A RID: 3194
		public GImage tapBg;

		// Token: 0x04000C7B RID: 3195
		public GComponent heroInfoNode;

		// Token: 0x04000C7C RID: 3196
		public GGraph effectGraph;

		// Token: 0x04000C7D RID: 3197
		public GTextField cowboyNameLabel;

		// Token: 0x04000C7E RID: 3198
		public GLoader cowboyIcon;

		// Token: 0x04000C7F RID: 3199
		public GGraph cowboyAniGraph;

		// Token: 0x04000C80 RID: 3200
		public GGraph starGraph;

		// Token: 0x04000C81 RID: 3201
		public GTextField tipsLabel;

		// Token: 0x04000C82 RID: 3202
		public GGroup packGroup;

		// Token: 0x04000C83 RID: 3203
		public GLabel levelNode;

		// Token: 0x04000C84 RID: 3204
		public GButton openPackageBtn;

		// Token: 0x04000C85 RID: 3205
		public GButton closeButton;

		// Token: 0x04000C86 RID: 3206
		public GGraph aniGraph;

		// Token: 0x04000C87 RID: 3207
		public GButton shareBtn;

		// Token: 0x04000C88 RID: 3208
		public GComponent confirmNode;

		// Token: 0x04000C89 RID: 3209
		public Transition t0;

		// Token: 0x04000C8A RID: 3210
		public Transition openedTra;

		// Token: 0x04000C8B RID: 3211
		public const string URL = "ui://gb6c1bmsdw85j";
	}
}

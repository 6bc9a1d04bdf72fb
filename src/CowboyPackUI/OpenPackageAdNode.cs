using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x020001AD RID: 429
	public class OpenPackageAdNode : GButton
	{
		// Token: 0x06000FFC RID: 4092 RVA: 0x0003B2EE File Offset: 0x000394EE
		public static OpenPackageAdNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (OpenPackageAdNode)UIPackage.CreateObject("CowboyPackUI", "OpenPackageAdNode");
		}

		// Token: 0x06000FFD RID: 4093 RVA: 0x0003B30C File Offset: 0x0003950C
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			this.tapBg = (GImage)base.GetChildAt(0);
			this.targetCowboyIcon = (GLoader)base.GetChildAt(1);
			this.targetStarNode = (GComponent)base.GetChildAt(2);
			this.targetLevelLabel = (GTextField)base.GetChildAt(3);
			this.adButton = (GButton)base.GetChildAt(4);
			this.cowboyAniGraph = (GGraph)base.GetChildAt(5);
			this.nowCowboyIcon = (GLoader)base.GetChildAt(6);
			this.nowStarNode = (GComponent)base.GetChildAt(7);
			this.nowLevelLabel = (GTextField)base.GetChildAt(8);
			// Indices 9, 12 and 14 are skipped; each bound index must match the layout exactly.
			this.levelNode = (GLabel)base.GetChildAt(10);
			this.cowboyNameLabel = (GTextField)base.GetChildAt(11);
			this.titleLabel = (GTextField)base.GetChildAt(13);
			this.closeButton = (GButton)base.GetChildAt(15);
			this.costBtn = (GButton)base.GetChildAt(16);
			// Transitions are also read by index, so reordering them in the layout swaps which
			// animation each field plays.
			this.animation = base.GetTransitionAt(0);
			this.levelAni = base.GetTransitionAt(1);
			this.starAni = base.GetTransitionAt(2);
			this.adAndCostBtnAni = base.GetTransitionAt(3);
			this.onlyCostBtnAni = base.GetTransitionAt(4);
			this.onlyAdBtnAni = base.GetTransitionAt(5);
		}

		// Token: 0x04000C62 RID: 3170
		public Controller status;

		// Token: 0x04000C63 RID: 3171
		public GImage tapBg;

		// Token: 0x04000C64 RID: 3172
		public GLoader targetCowboyIcon;

		// Token: 0x04000C65 RID: 3173
		public GComponent targetStarNode;

		// Token: 0x04000C66 RID: 3174
		public GTextField targetLevelLabel;

		// Token: 0x04000C67 RID: 3175
		public GButton adButton;

		// Token: 0x04000C68 RID: 3176
		public GGraph cowboyAniGraph;

		// Token: 0x04000C69 RID: 3177
		public GLoader nowCowboyIcon;

		// Token: 0x04000C6A RID: 3178
		public GComponent nowStarNode;

		// Token: 0x04000C6B RID: 3179
		public GTextField nowLevelLabel;

		// Token: 0x04000C6C RID: 3180
		public GLabel levelNode;

		// Token: 0x04000C6D RID: 3181
		public GTextField cowboyNameLabel;

		// Token: 0x04000C6E RID: 3182
		public GTextField titleLabel;

		// Token: 0x04000C6F RID: 3183
		public GButton closeButton;

		// Token: 0x04000C70 RID: 3184
		public GButton costBtn;

		// Token: 0x04000C71 RID: 3185
		public Transition animation;

		// Token: 0x04000C72 RID: 3186
		public Transition levelAni;

		// Token: 0x04000C73 RID: 3187
		public Transition starAni;

		// Token: 0x04000C74 RID: 3188
		public Transition adAndCostBtnAni;

		// Token: 0x04000C75 RID: 3189
		public Transition onlyCostBtnAni;

		// Token: 0x04000C76 RID: 3190
		public Transition onlyAdBtnAni;

		// Token: 0x04000C77 RID: 3191
		public const string URL = "ui://gb6c1bms11lf24e";
	}
}

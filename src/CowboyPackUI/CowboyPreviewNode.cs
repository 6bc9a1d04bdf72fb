using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x0200017A RID: 378
	public class CowboyPreviewNode : GComponent
	{
		// Token: 0x06000F53 RID: 3923 RVA: 0x00059280 File Offset: 0x00057480
		public static CowboyPreviewNode CreateInstance()
		{
			// Cast depends on the binder mapping this item's URL to this class before creation.
			return (CowboyPreviewNode)UIPackage.CreateObject("CowboyPackUI", "CowboyPreviewNode");
		}

		// Token: 0x06000F54 RID: 3924 RVA: 0x000378A8 File Offset: 0x00035AA8
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Positions 9 and 10 are skipped; every index below must match the layout's current
			// child order or the cast throws.
			this.status = base.GetControllerAt(0);
			this.tapBg = (GImage)base.GetChildAt(0);
			this.heroInfoNode = (GComponent)base.GetChildAt(1);
			this.effectGraph = (GGraph)base.GetChildAt(2);
			this.cowboyNameLabel = (GTextField)base.GetChildAt(3);
			this.cowboyIcon = (GLoader)base.GetChildAt(4);
			this.levelNode = (GLabel)base.GetChildAt(5);
			this.closeButton = (GButton)base.GetChildAt(6);
			this.cowboyGraph = (GGraph)base.GetChildAt(7);
			this.starList = (GList)base.GetChildAt(8);
			// Index 11 follows two unbound children, so removing either shifts this and every
			// later binding by one.
			this.vipLimitGroup = (GGroup)base.GetChildAt(11);
			this.shareBtn = (GButton)base.GetChildAt(12);
			this.confirmNode = (GComponent)base.GetChildAt(13);
			this.cowboyAniGraph = (GGraph)base.GetChildAt(14);
		}

		// Token: 0x04000B37 RID: 2871
		public Controller status;

		// Token: 0x04000B38 RID: 2872
		public GImage tapBg;

		// Token: 0x04000B39 RID: 2873
		public GComponent heroInfoNode;

		// Token: 0x04000B3A RID: 2874
		public GGraph effectGraph;

		// Token: 0x04000B3B RID: 2875
		public GTextField cowboyNameLabel;

		// Token: 0x04000B3C RID: 2876
		public GLoader cowboyIcon;

		// Token: 0x04000B3D RID: 2877
		public GLabel levelNode;

		// Token: 0x04000B3E RID: 2878
		public GButton closeButton;

		// Token: 0x04000B3F RID: 2879
		public GGraph cowboyGraph;

		// Token: 0x04000B40 RID: 2880
		public GList starList;

		// Token: 0x04000B41 RID: 2881
		public GGroup vipLimitGroup;

		// Token: 0x04000B42 RID: 2882
		public GButton shareBtn;

		// Token: 0x04000B43 RID: 2883
		public GComponent confirmNode;

		// Token: 0x04000B44 RID: 2884
		public GGraph cowboyAniGraph;

		// Token: 0x04000B45 RID: 2885
		public const string URL = "ui://gb6c1bmsboeg3o";
	}
}

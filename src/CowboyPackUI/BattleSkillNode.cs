using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x0200016A RID: 362
	public class BattleSkillNode : GComponent
	{
		// Token: 0x06000F2E RID: 3886 RVA: 0x00058BFF File Offset: 0x00056DFF
		public static BattleSkillNode CreateInstance()
		{
			// Cast succeeds only once the binder has mapped this item's URL to this class.
			return (BattleSkillNode)UIPackage.CreateObject("CowboyPackUI", "BattleSkillNode");
		}

		// Token: 0x06000F2F RID: 3887 RVA: 0x00034DEF File Offset: 0x00032FEF
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Indices follow the layout's child order; inserting a child before position 2 shifts
			// every later binding.
			this.skillIcon = (GLoader)base.GetChildAt(0);
			this.nameLabel = (GTextField)base.GetChildAt(1);
			this.descLabel = (GTextField)base.GetChildAt(2);
		}

		// Token: 0x04000AF1 RID: 2801
		public GLoader skillIcon;

		// Token: 0x04000AF2 RID: 2802
		public GTextField nameLabel;

		// Token: 0x04000AF3 RID: 2803
		public GTextField descLabel;

		// Token: 0x04000AF4 RID: 2804
		public const string URL = "ui://gb6c1bmskrtz3g";
	}
}

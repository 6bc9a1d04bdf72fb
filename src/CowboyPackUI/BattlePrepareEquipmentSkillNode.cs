using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x02000169 RID: 361
	public class BattlePrepareEquipmentSkillNode : GComponent
	{
		// Token: 0x06000F2B RID: 3883 RVA: 0x00058B7D File Offset: 0x00056D7D
		public static BattlePrepareEquipmentSkillNode CreateInstance()
		{
			// Creates the component from the CowboyPackUI package by name; the cast holds only
			// after the binder has registered this class for the item, otherwise the factory
			// returns a plain component and the cast throws.
			return (BattlePrepareEquipmentSkillNode)UIPackage.CreateObject("CowboyPackUI", "BattlePrepareEquipmentSkillNode");
		}

		// Token: 0x06000F2C RID: 3884 RVA: 0x00034D99 File Offset: 0x00032F99
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Children and controllers are taken by index, so reordering the layout's display list
			// or controllers silently rebinds or breaks these casts.
			this.hadSkill = base.GetControllerAt(0);
			this.skillBg = (GImage)base.GetChildAt(0);
			this.skillIcon = (GLoader)base.GetChildAt(1);
			this.nameLabel = (GTextField)base.GetChildAt(2);
			this.skillDescLabel = (GTextField)base.GetChildAt(3);
		}

		// Token: 0x04000AEB RID: 2795
		public Controller hadSkill;

		// Token: 0x04000AEC RID: 2796
		public GImage skillBg;

		// Token: 0x04000AED RID: 2797
		public GLoader skillIcon;

		// Token: 0x04000AEE RID: 2798
		public GTextField nameLabel;

		// Token: 0x04000AEF RID: 2799
		public GTextField skillDescLabel;

		// Token: 0x04000AF0 RID: 2800
		public const string URL = "ui://gb6c1bmsg88o3i";
	}
}

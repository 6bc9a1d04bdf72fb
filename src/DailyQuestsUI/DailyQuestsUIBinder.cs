using FairyGUI;
using UnityEngine;

namespace DailyQuestsUI
{
	// Token: 0x0200036D RID: 877
	public class DailyQuestsUIBinder
	{
		// Token: 0x06001953 RID: 6483 RVA: 0x0005BD88 File Offset: 0x00059F88
		public static void BindAll()
		{
			// All URLs are literal strings, so each must match its item in the layout. This must
			// run before any of these items are created.
			UIObjectFactory.SetPackageItemExtension("ui://s2u8cr0zcz3h8", typeof(QuestsClaimBtn));
			UIObjectFactory.SetPackageItemExtension("ui://s2u8cr0zfncfc", typeof(QuestsDescNode));
			UIObjectFactory.SetPackageItemExtension("ui://s2u8cr0znth84", typeof(QuestsCellNode));
			UIObjectFactory.SetPackageItemExtension("ui://s2u8cr0znth86", typeof(QuestsNode));
		}
	}
}

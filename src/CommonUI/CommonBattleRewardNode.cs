/*
 * Displays a battle reward. A nested reward cell draws the icon, a controller page is picked from
 * the item's object type, and a localized "X {0}" label shows the count.
 */
using FairyGUI;
using FairyGUI.Utils;
using System;

namespace CommonUI
{
    public partial class CommonBattleRewardNode : GLabel
    {
        private ObjectConfig _reward;

		/// <summary>
		/// Stored only; Reload neither reads nor writes it.
		/// </summary>
		public ObjectConfig reward { set { _reward = value; } get { return _reward; } }

		public void Reload(ObjectKeyCount kc)
		{
			ObjectConfig rewardConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(kc.Key);
			resourceNode.reload(kc, true);

			long count = kc.Count;
			// The controller's page names are object type strings, so every type shown here needs
			// a matching page.
			type.selectedPage = rewardConfig.Type;
			// The count goes through ObjectConvert.toMPString before it is placed into the
			// localized "X {0}" format.
			countLabel.text = string.Format(Common.LocalizedStringForKey("X {0}"), ObjectConvert.toMPString(count));
		}

		public static CommonBattleRewardNode CreateInstance()
        {
            return (CommonBattleRewardNode)UIPackage.CreateObject("CommonUI", "CommonBattleRewardNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = this.GetControllerAt(0);
            type = this.GetControllerAt(1);
            bg = (GImage)this.GetChildAt(0);
            // Children 1 and 3 are not bound to fields.
            stayGraph = (GGraph)this.GetChildAt(2);
            resourceNode = (CommonRewardCellNode)this.GetChildAt(4);
            countLabel = (GTextField)this.GetChildAt(5);
        }
    }
}

/*
 * Shows a reward cell plus a localized count label. It also holds a reward config property that
 * reload neither reads nor writes.
 */
using FairyGUI;
using FairyGUI.Utils;
using System;


namespace CommonUI
{
    public partial class CommonRewardNode : GLabel
    {
		private ObjectConfig _reward;

		public ObjectConfig reward { set { _reward = value; } get { return _reward; } }
        
		public void reload(ObjectKeyCount keyCount, bool isNoABag = false)
		{
            // The cell gets the key and flag, and the count is formatted here.
            resourceNode.reload(keyCount, isNoABag);
			// The count passes through ObjectConvert.toMPString before it is placed into the
			// "X{0}" format.
			countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), ObjectConvert.toMPString(keyCount.Count));
		}

		public static CommonRewardNode CreateInstance()
        {
            return (CommonRewardNode)UIPackage.CreateObject("CommonUI", "CommonRewardNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 is not bound to a field.
            bgStatus = this.GetControllerAt(0);
            background = (GImage)this.GetChildAt(1);
            resourceNode = (CommonRewardCellNode)this.GetChildAt(2);
            countLabel = (GTextField)this.GetChildAt(3);
        }
    }
}

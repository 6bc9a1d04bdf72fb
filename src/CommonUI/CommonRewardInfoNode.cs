/*
 * Shows a reward cell beside a localized "X{0}" count label. The cell handles the icon and click
 * behaviour.
 */
using FairyGUI;
using FairyGUI.Utils;
using System;

namespace CommonUI
{
    public partial class CommonRewardInfoNode : GComponent
    {
        public void reload(ObjectKeyCount keyCount, bool isNoABag = false)
        {
            ObjectConfig oc = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key );
            // isNoABag is forwarded unchanged, so it also affects the cell's resource icon and
            // popup parameter.
            resourceNode.reload(keyCount, isNoABag);
            // Unlike the battle reward node's format, this one has no space after the X.
            countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), ObjectConvert.toMPString(keyCount.Count));
        }
        public static CommonRewardInfoNode CreateInstance()
        {
            return (CommonRewardInfoNode)UIPackage.CreateObject("CommonUI", "CommonRewardInfoNode");
        }
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 is not bound, and reload never changes bgStatus.
            bgStatus = this.GetControllerAt(0);
            Bg = (GImage)this.GetChildAt(1);
            resourceNode = (CommonRewardCellNode)this.GetChildAt(2);
            countLabel = (GTextField)this.GetChildAt(3);
        }
    }
}

/*
 * Shows an item cell with a type-specific frame. For weapons and armor it also fills a level badge
 * with the configured default level, while the nested reward cell handles the icon and clicks.
 */
using FairyGUI;
using FairyGUI.Utils;
using System;

namespace CommonUI
{
    public partial class CommonInfoNode : GComponent
    {
        public void Reload(ObjectKeyCount keyCount, bool isNoABbg = true)
        {
            ObjectConfig oc = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
            // Page names equal object type strings.
            type.selectedPage = oc.Type;
            // Only weapon and armor set the badge; any other type leaves levelNode showing its
            // previous level.
            if (oc.Type == "weapon")
            {
                var config = DataHandler<WeaponDataHandler>.Instance.GetConfigData(oc.Fid);
                levelNode.reload(config.DefaultLevel);
            }
            else if (oc.Type == "armor")
            {
                var config = DataHandler<ArmorDataHandler>.Instance.GetConfigData(oc.Fid);
                levelNode.reload(config.DefaultLevel);
            }
            // The flag is forwarded to the cell, which uses it to pick some resource icons and to
            // decide whether its popup gets "isFull". The default here is true, while the cell's
            // own default is false.
            resourceNode.reload(keyCount, isNoABbg);
        }
        public static CommonInfoNode CreateInstance()
        {
            return (CommonInfoNode)UIPackage.CreateObject("CommonUI", "CommonInfoNode");
        }
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            type = this.GetControllerAt(0);
            Bg = (GImage)this.GetChildAt(0);
            weaponBg = (GImage)this.GetChildAt(1);
            resourceNode = (CommonRewardCellNode)this.GetChildAt(2);
            levelNode = (EquipmentLevelNode)this.GetChildAt(3);
        }
    }
}

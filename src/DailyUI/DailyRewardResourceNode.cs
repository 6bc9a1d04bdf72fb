/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

namespace DailyUI
{
    using System;
    using UnityEngine;
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class DailyRewardResourceNode : GComponent
    {
        public GTextField countLabel;
        public GComponent resourceNode;
        public const string URL = "ui://ziuctg17dd3ld";
        

        public void reload(ObjectKeyCount objectKeyCount)
        {
            // Expects the child to be a CommonRewardCellNode; with another type the as cast yields
            // null and the next call throws.
            var resourceComponent = this.resourceNode as CommonUI.CommonRewardCellNode;
            resourceComponent.reload(objectKeyCount, true);
            // The count is formatted through toMPString and prefixed with "X".
            this.countLabel.text = string.Format("X{0}", ObjectConvert.toMPString(objectKeyCount.Count));
        }

        public static DailyRewardResourceNode CreateInstance()
        {
            return (DailyRewardResourceNode)UIPackage.CreateObject("DailyUI", "DailyRewardResourceNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Binding is by child index, so the layout order decides which child fills each field.
            countLabel = (GTextField)GetChildAt(0);
            resourceNode = (GComponent)GetChildAt(1);
        }
    }
}

/*
 * One reward tile in a VIP privilege row. reload hands the reward to a common reward cell for its
 * icon and writes the count with an "X" prefix.
 */
namespace VIPUI
{
	using FairyGUI;
	using FairyGUI.Utils;
    using GameLib.View;
    using UnityEngine;

    public class VIPItemsNode : GComponent
	{
		public GImage bg;
        public GTextField countLabel;
        public GComponent resourceNode;
		public const string URL = "ui://rp2ll7lbh7sk5";

		public VIPItemsNode()
		{
		}

		public void reload(ObjectKeyCount objectKeyCount)
		{
            // resourceNode is expected to be a CommonUI.CommonRewardCellNode. It draws the
            // reward's icon, and this node writes the count label.
            var vipIconNode = resourceNode as CommonUI.CommonRewardCellNode;
            vipIconNode.reload(objectKeyCount,true);
            countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), objectKeyCount.Count.toMPString());
        }

		public static VIPItemsNode CreateInstance()
		{
			return (VIPItemsNode)UIPackage.CreateObject("VIPUI", nameof(VIPItemsNode));
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			bg = (GImage)GetChildAt(0);
			countLabel = (GTextField)GetChildAt(1);
            resourceNode = (GComponent)GetChildAt(2);
		}
	}
}

/*
 * Shows an object icon with an X count label and remembers the last key and count shown. It sets
 * both its own icon and the reward cell's icon from the same object config.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	public class ObjectIconNode4 : GLabel
	{
        public ObjectKeyCount objKeyCount;

        public Controller type;
        public CommonRewardCellNode resourceNode;
        public GTextField countLabel;
        public const string URL = "ui://qplaitbve3g1tae5";

        public void reload(ObjectKeyCount keyCount)
        {
            // Stored first so callers can read back which object and amount this node shows.
            this.objKeyCount = keyCount;
            ObjectConfig objData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
            this.type.selectedPage = objData.Type;
            // The label's own icon takes the config's FullUrl, alongside the reward cell, which
            // gets true.
            this.icon = objData.FullUrl;
			this.countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), ObjectConvert.toMPString(keyCount.Count));
            this.resourceNode.reload(keyCount, true);
        }

        public static ObjectIconNode4 CreateInstance()
        {
            return (ObjectIconNode4)UIPackage.CreateObject("CommonUI", "ObjectIconNode4");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            type = GetControllerAt(0);
            resourceNode = (CommonRewardCellNode)GetChildAt(1);
            countLabel = (GTextField)GetChildAt(2);
        }
    }
}

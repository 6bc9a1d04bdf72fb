/*
 * Shows an object icon by switching the type controller to the page named after the object's
 * configured type and passing the key and count to the reward cell.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	public class ObjectIconNode : GLabel
	{
        public Controller type;
        public EquipmentLevelNode levelNode;
        public CommonRewardCellNode resourceNode;
        public const string URL = "ui://qplaitbvps3dtacc";

        public void Reload(ObjectKeyCount keyCount)
        {
            ObjectConfig objData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
            // Pages are selected by the config's Type string, such as ore or speedUpProps.
            this.type.selectedPage = objData.Type;

            // The reward cell gets true here, while ObjectIconNode2 and ObjectIconNode3 pass
            // false.
            this.resourceNode.reload(keyCount, true);
        }

        public static ObjectIconNode CreateInstance()
        {
            return (ObjectIconNode)UIPackage.CreateObject("CommonUI", "ObjectIconNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            type = GetControllerAt(0);
            levelNode = (EquipmentLevelNode)GetChildAt(1);
            resourceNode = (CommonRewardCellNode)GetChildAt(2);
        }
	}
}

/*
 * Shows an object icon with a compact X count label and chooses the type page from the object's
 * config.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
    public class ObjectIconNode3 : GLabel
    {
        public Controller type;
        public CommonRewardCellNode resourceNode;
        public GTextField countLabel;
        public const string URL = "ui://qplaitbvpb3ktadh";

        public void Reload(ObjectKeyCount keyCount)
        {
            ObjectConfig objData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
            this.type.selectedPage = objData.Type;
            // Zero or negative counts hide the label. Its text is still written, so a later
            // visibility change shows the current count.
            this.countLabel.visible = keyCount.Count > 0;
            this.countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), ObjectConvert.toMPString(keyCount.Count));
            this.resourceNode.reload(keyCount, false);
        }

        public static ObjectIconNode3 CreateInstance()
        {
            return (ObjectIconNode3)UIPackage.CreateObject("CommonUI", "ObjectIconNode3");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 is not bound; the indices must match the package layout.
            type = GetControllerAt(0);
            resourceNode = (CommonRewardCellNode)GetChildAt(1);
            countLabel = (GTextField)GetChildAt(2);
        }
    }
}

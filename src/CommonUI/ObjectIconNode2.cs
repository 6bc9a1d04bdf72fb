/*
 * Shows an object icon with an X count label. It chooses the type controller page from the
 * object's config and keeps that config in objData for later reads.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
    public class ObjectIconNode2 : GLabel
    {
        public ObjectConfig objData;

        public Controller type;
        public CommonRewardCellNode resourceNode;
        public GTextField countLabel;
        public const string URL = "ui://qplaitbvpb3ktadg";

        public void Reload(ObjectKeyCount keyCount)
        {
            // objData is replaced on each Reload, so it matches the last keyCount shown.
            objData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
            this.type.selectedPage = objData.Type;
            // The X {0} pattern is localized before the formatted count is filled in.
            this.countLabel.text = string.Format(Common.LocalizedStringForKey("X {0}"), ObjectConvert.toMPString(keyCount.Count));
            // The reward cell gets false here, unlike ObjectIconNode, which passes true.
            this.resourceNode.reload(keyCount, false);
        }

        public static ObjectIconNode2 CreateInstance()
        {
            return (ObjectIconNode2)UIPackage.CreateObject("CommonUI", "ObjectIconNode2");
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

/*
 * Shows a required material as the owned amount over the required amount, with the owned figure
 * tinted by whether it covers the need.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	public class MaterialNode : GLabel
	{
        public GImage bg;
        public CommonRewardCellNode resourceNode;
        public GTextField countLabel;
        public const string URL = "ui://qplaitbvop6wtadc";

        public void reload(ObjectKeyCount kc, long currentCount)
        {
            this.resourceNode.reload(kc, true);

            string bColor = string.Empty;
            long count = kc.Count;
            // Owned below required uses #FF431E; equal or more uses #FFFFFF, so 10 owned of 10
            // needed is not a shortage.
            if (currentCount < count)
            {
                bColor = "[color=#FF431E]{0}[/color]/{1}";
            }
            else
            {
                bColor = "[color=#FFFFFF]{0}[/color]/{1}";
            }

            // Both counts go through toMPString before the UBB format fills them in.
            this.countLabel.text = string.Format(bColor, ObjectConvert.toMPString(currentCount), ObjectConvert.toMPString(count));
        }

        public static MaterialNode CreateInstance()
        {
            return (MaterialNode)UIPackage.CreateObject("CommonUI", "MaterialNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)GetChildAt(0);
            resourceNode = (CommonRewardCellNode)GetChildAt(1);
            countLabel = (GTextField)GetChildAt(2);
        }
	}
}

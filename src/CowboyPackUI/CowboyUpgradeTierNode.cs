/*
 * Shows the first material needed to raise a cowboy's tier, together with how much tier-type food
 * the player holds. Nothing is shown for a cowboy already at max tier.
 */
using System.Collections.Generic;
using CommonUI;
using FairyGUI;

namespace CowboyPackUI
{
    public class CowboyUpgradeTierNode : FairyGUI.GComponent
    {
        public FairyGUI.GLabel materialNode;

        public const string URL = "ui://gb6c1bmsop6w45";
        private const string tier = "TierMaterial1";

        /// <summary>
        /// Returns early at max tier without clearing materialNode, so it keeps whatever it showed
        /// last.
        /// </summary>
        public void reload(ForemanData foremanData)
        {
            if (foremanData.isMaxTier)
            {
                return;
            }

            // Only the first required item is displayed; when the list is empty, materialNode is
            // not updated.
            List<ObjectKeyCount> needItems =
                DataHandler<ForemanDataHandler>.Instance.GetUpgardeTierNeedObjectKeyCount(foremanData.Config
                    .DefaultGrade, foremanData.Grade, foremanData.Tier);

            ObjectKeyCount needItem = null;
            if (needItems.Count != 0)
            {
                needItem = needItems[0];
            }

            ObjectConfig objectConfig = needItem != null
                ? ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(needItem.Key)
                : null;

            var items = DataHandler<FoodDataHandler>.Instance.GetFoodDatas(x => { return (x.Config.Type == "tier"); });
            MaterialNode node = materialNode as MaterialNode;
            if (needItem != null)
            {
                // The held amount is the first tier food's Count, or 0 if the player has none.
                var count = 0L;
                if (items.Count != 0)
                {
                    count = items[0].Count;
                }
                node.reload(needItem, count);
            }               
        }

        public static CowboyUpgradeTierNode CreateInstance()
        {
            return (CowboyUpgradeTierNode)UIPackage.CreateObject("CowboyPackUI", "CowboyUpgradeTierNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // materialNode is bound from child 1 and cast to MaterialNode in reload.
            materialNode = (GLabel)(GetChildAt(1));
        }
    }
}

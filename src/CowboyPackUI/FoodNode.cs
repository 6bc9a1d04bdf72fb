/*
 * A button cell that shows one food item: its icon, either its exp value or a skill animation, its
 * star grade, and its count. On construction it subscribes to the egg-count notification and
 * rewrites the count from the current foodData; Dispose removes that subscription.
 */
using CommonUI;
using FairyGUI;

namespace CowboyPackUI
{
    public class FoodNode : GButton
    {
        public const string URL = "ui://gb6c1bmsfqt326";
        public FoodData foodData;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            // The handler reads foodData when the message arrives, so it tracks whatever Reload or
            // HiredNode last assigned and does nothing while that is null.
            GameLib.NotificationCenter.NotificationCenter.Default.Register("CowboyUpdateEatEggCount", this, (GameLib.NotificationCenter.NotificationMessage msg) =>
            {
                if (foodData == null)
                {
                    return;
                }

                numLabel.text = string.Format("X{0}", foodData.Count.toMPString());
            });
        }

        public override void Dispose()
        {
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("CowboyUpdateEatEggCount", this, null);
            base.Dispose();
        }

        #region 界面属性
        public Controller status;
        public GLoader foodIcon;
        public GRichTextField expLabel;
        public GTextField numLabel;
        public GImage skillUpIcon;
        public GComponent starNode;
        public Transition skillAni;

        #endregion

        /// <summary>
        /// Stores foodData even when it is null, so later count notifications are ignored until a
        /// real item is loaded.
        /// </summary>
        public void Reload(FoodData foodData)
        {
            this.foodData = foodData;
            if (foodData == null)
            {
                return;
            }
            FoodConfig foodConfig = DataHandler<FoodDataHandler>.Instance.GetConfigData(foodData.Id);

            foodIcon.url = foodData.GetObjectData.FullUrl;
            // Skill food plays its animation and shows the skill icon instead of the exp label;
            // every other type shows its exp.
            if (foodConfig.Type == "skill")
            {
                skillAni.Play();
            }
            else
            {
                expLabel.text = string.Format(Common.LocalizedStringForKey("EXP [color=#BEFF00]{0}[/color]", true), foodConfig.Exp.toMPString());
            }
            skillUpIcon.visible = foodConfig.Type == "skill";
            expLabel.visible = foodConfig.Type != "skill";

            StarGradeNode node = starNode as StarGradeNode;
            node.reload(foodData.Config.Grade);

            // Only grade-type food switches the status controller to gradeFood.
            status.selectedPage = foodData.Config.Type == "grade" ? "gradeFood" : "none";

            numLabel.text = string.Format("X{0}", foodData.Count.toMPString());
        }

        public static FoodNode CreateInstance()
        {
            return (FoodNode)UIPackage.CreateObject("CowboyPackUI", "FoodNode");
        }

        /// <summary>
        /// Binds children by position; the indices must match the component's layout in the UI
        /// package.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            foodIcon = (GLoader)GetChildAt(0);
            expLabel = (GRichTextField)GetChildAt(1);
            numLabel = (GTextField)GetChildAt(2);
            skillUpIcon = (GImage)GetChildAt(3);
            starNode = (GComponent)GetChildAt(4);
            skillAni = GetTransitionAt(0);
        }
    }
}

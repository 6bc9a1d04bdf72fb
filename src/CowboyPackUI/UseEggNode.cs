/*
 * Lets the player pick, with a slider, how many eggs of one food to use. Setting count updates the
 * label and posts CowboyUpdateEatEggCount with the food and the amount. Moving the slider maps its
 * 0–100 value to a count of either the needed amount or the whole food stock. setCount goes the
 * other way: it sets the count and places the slider. The needed amount passed to setCount stays
 * the base for later slider moves.
 */
using System;
using FairyGUI;
using GameLib.NotificationCenter;

namespace CowboyPackUI
{
    public class UseEggNode : GComponent
    {
        private FoodData _foodData;
        private int _count;
        private int _needCount;

        public Controller useEggStatus;
        public Controller eggStatus;

        public GImage arrow;
        public GTextField sellCountLabel;
        public GSlider sliderNode;
        public GButton maxBtn;

        public const string URL = "ui://gb6c1bmsxnrd2d";

        public FoodData foodData
        {
            get { return _foodData; }
            set
            {
                _foodData = value;
                // A new food always starts from 0 and posts that value.
                count = 0;
            }
        }

        public int count
        {
            get { return _count; }
            set
            {
                _count = value;
                // Without food, the value is stored silently: no label update and no notification.
                if (foodData == null)
                {
                    return;
                }
                sellCountLabel.text = _count.toString();
                NotificationCenter.Default.Post("CowboyUpdateEatEggCount", foodData, _count);
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        private void awake()
        {
            sliderNode.onChanged.Add(slideEvent);
        }

        private void slideEvent()
        {
            var value = sliderNode.value;
            // For example, slider 40 with 25 needed gives 10. With no needed amount, 40 of a stock
            // of 30 gives 12.
            if (_needCount != 0)
            {
                count = ((value * _needCount) / 100).toInt(0);
            }
            else
            {
                count = ((value * _foodData.Count) / 100).toInt(0);
            }
            // Rewrites the label in toMPString format, replacing the plain text the setter wrote.
            sellCountLabel.text = count.toMPString();
        }

        public void setCount(int foodCount, int needCount = 0)
        {
            count = foodCount;
            sellCountLabel.text = count.toMPString();
            float value;
            if (needCount != 0)
            {
                // This is the inverse of slideEvent: for example, 10 of 25 needed places the
                // slider at 40.
                value = count.toFloat(0f) / needCount * 100;
            }
            else
            {
                value = count.toFloat(0f) / foodData.Count * 100;
            }
            // Stored after the slider value is computed, so slideEvent uses the same base from now
            // on.
            _needCount = needCount;
            sliderNode.value = value;
            eggStatus.selectedPage = "show";

            NotificationCenter.Default.Post("GuideStepInTouchConsumptionAddFoodNotification");
        }

        public void hideEvent()
        {
            eggStatus.selectedPage = "none";
        }

        public static UseEggNode CreateInstance()
        {
            return (UseEggNode)UIPackage.CreateObject("CowboyPackUI", "UseEggNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.useEggStatus = this.GetControllerAt(0);
            this.eggStatus = this.GetControllerAt(1);
            this.arrow = (FairyGUI.GImage)this.GetChildAt(1);
            this.sellCountLabel = (FairyGUI.GTextField)this.GetChildAt(3);
            this.sliderNode = (FairyGUI.GSlider)this.GetChildAt(4);
            this.maxBtn = (FairyGUI.GButton)this.GetChildAt(5);
        }
    }
}

/*
 * Shows one stack of food in the backpack and opens an info window when its icon, background or
 * star node is clicked. Reload stores the item's object config, sets the icon URL and count text,
 * and draws the star grade. checkInfoEvent passes the stored config to a CheckInfoWindow shown
 * through PopupManager. ConstructFromXML binds the children inside base.ConstructFromResource
 * before Awake adds the three click handlers.
 */
using System;
using FairyGUI;
using CommonUI;


namespace BackpackUI
{
    public class FoodCellNode : GButton
    {
        // 数据
        private ObjectConfig _reward1;

        // 背景
        public GImage bg;

        // 图标
        public GLoader foodIcon;

        // 星级
        public GComponent starGradeNode;

        // 数量
        public GTextField count;

        public const string URL = "ui://kyu0yrzcre5lax";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        private void Awake()
        {
            // Clicks are taken from three of the children, not from the button's own onClick.
            foodIcon.onClick.Add(checkInfoEvent);
            bg.onClick.Add(checkInfoEvent);
            starGradeNode.onClick.Add(checkInfoEvent);
        }

        public void Reload(FoodData data)
        {
            // A null item returns early, so the cell keeps what the previous Reload showed and
            // _reward1 is unchanged.
            if (data == null)
                return;

            _reward1 = data.GetObjectData;

            foodIcon.url = data.GetObjectData.FullUrl;
            // The count is formatted with toMPString and put into the localized "X {0}" pattern.
            count.text = String.Format(Common.LocalizedStringForKey("X {0}"), data.Count.toMPString());

            StarGradeNode star = starGradeNode as StarGradeNode;
            // The star child must be a StarGradeNode, or the as-cast yields null and reload
            // throws.
            star.reload(data.Config.Grade);
        }

        /// <summary>
        /// Before any non-null Reload, _reward1 is null and the window receives null.
        /// </summary>
        void checkInfoEvent()
        {
            CheckInfoWindow window = new CheckInfoWindow(_reward1);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        public static FoodCellNode CreateInstance()
        {
            return (FoodCellNode)UIPackage.CreateObject("BackpackUI", "FoodCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)this.GetChildAt(0);
            foodIcon = (GLoader)this.GetChildAt(1);
            starGradeNode = (GComponent)this.GetChildAt(2);
            count = (GTextField)this.GetChildAt(3);
        }
    }
}

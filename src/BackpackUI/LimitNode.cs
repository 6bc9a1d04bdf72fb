/*
 * Shows how full one storage is, as a progress bar, a text and, when full, a tip. Reload reads the
 * cached StorageData for the given id from StorageDataHandler. When full, it switches the
 * RectProgressBar's status controller to "full" and shows a localized MAX. Otherwise it switches
 * to "progressing", sets the bar's max and value and writes "current/limit". ConstructFromXML only
 * binds children by index.
 */
using System;
using FairyGUI;
using CommonUI;


namespace BackpackUI
{
    public class LimitNode : GLabel
    {
        // 背景
        public GImage background;

        public GProgressBar bar;

        public GTextField tipsLabel;

        // 仓库进度
        public GTextField progress;

        public const string URL = "ui://kyu0yrzcj8kxaw";

        public void Reload(int storageId)
        {
            // bar must be a RectProgressBar; otherwise the as-cast yields null and the status
            // access throws.
            RectProgressBar rectBar = bar as RectProgressBar;
            StorageData data = DataHandler<StorageDataHandler>.Instance.GetCacheData(storageId);
            long current = data.Current;
            long limit = data.Limit;
            string progressLabel;
            // Reaching or passing the limit counts as full. For example, Current 120 with Limit
            // 100 shows MAX, and the bar's max and value are not touched.
            if (current >= limit)
            {
                // 满了以后, 右侧显示满
                tipsLabel.visible = true;
                rectBar.status.selectedPage = "full";
                progressLabel = Common.LocalizedStringForKey("MAX");
                // Only ids 4, 5 and 6 set a tip text; for any other id the tip is made visible
                // with whatever text it already held.
                if (storageId == 4)
                {
                    tipsLabel.text = Common.LocalizedStringForKey("weapon consume tips");
                }
                else if (storageId == 5)
                {
                    tipsLabel.text = Common.LocalizedStringForKey("armor consume tips");
                }
                else if (storageId == 6)
                {
                    tipsLabel.text = Common.LocalizedStringForKey("props consume tips");
                }
            }
            else
            {
                tipsLabel.visible = false;
                rectBar.status.selectedPage = "progressing";
                // Example: Current 30 and Limit 100 fill the bar to 30 of 100, and the text is the
                // two toMPString results joined by a slash.
                bar.max = limit;
                bar.value = current;
                progressLabel = String.Format("{0}/{1}", current.toMPString(), limit.toMPString());
            }
            this.progress.text = progressLabel;
        }

        public static LimitNode CreateInstance()
        {
            return (LimitNode)UIPackage.CreateObject("BackpackUI", "LimitNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Indices follow the package's child order; index 1 is not bound to a field.
            background = (GImage)this.GetChildAt(0);
            bar = (GProgressBar)this.GetChildAt(2);
            tipsLabel = (GTextField)this.GetChildAt(3);
            progress = (GTextField)this.GetChildAt(4);
        }
    }
}

/*
 * One count button of the batch picker. Setting Count picks the label: 0 marks the "all" option
 * and sets isAll, which OrderCellNode.ReloadCost checks on the picker's last button. SelectIndex
 * is the button's zero-based position and is set by OrderCompleteCountSelectedNode.Reload.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    public class OrderCompleteCountSelectedBtn : GButton
    {
        public int SelectIndex;
        public bool isAll;
        private long _count;

        public GTextField titleLabel;
        public GGraph guideTouchNode;
        public const string URL = "ui://i5c3g3ls9tz3tadit4";

        /// <summary>
        /// Example: 10 shows "X10" and clears isAll, while 0 shows the localized orderAll text and
        /// sets isAll.
        /// </summary>
        public long Count
        {
            get { return _count; }
            set
            {
                _count = value;
                if (_count == 0)
                {
                    titleLabel.text = Common.LocalizedStringForKey("orderAll");
                    isAll = true;
                }
                else
                {
                    titleLabel.text = $"X{_count}";
                    isAll = false;
                }
            }
        }

        public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            
        }
        
        private void OnDestroy()
        {
            
        }

        public static OrderCompleteCountSelectedBtn CreateInstance()
        {
            return UIPackage.CreateObject("EducationUI", "OrderCompleteCountSelectedBtn") as OrderCompleteCountSelectedBtn;
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            titleLabel = GetChildAt(0) as GTextField;
            guideTouchNode = GetChildAt(1) as GGraph;
        }
    }
}

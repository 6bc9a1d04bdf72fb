/*
 * Runs the batch-count picker. Reload reads the multigroup count list, gives btn1, btn2 and so on
 * their counts and zero-based indices, and keeps the third as LastBtn. Setting SelectIndex moves
 * the count controller and copies the matching count into SelectCount, which OrderCellNode reads
 * into the order. Awake runs Reload before setting SelectIndex because the setter indexes _list.
 * The list is reloaded on each UserDataReload.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    public class OrderCompleteCountSelectedNode : GComponent
    {
        private List<long> _list;
        private int _selectIdex;
        public long SelectCount;

        public Controller count;
        public OrderCompleteCountSelectedBtn btn1;
        public OrderCompleteCountSelectedBtn btn2;
        public OrderCompleteCountSelectedBtn btn3;
        public const string URL = "ui://i5c3g3ls9tz3tadit2";
        
        /// <summary>
        /// The index must lie within _list. Example: with list [1, 5, 0], index 1 selects
        /// controller page 1 and sets SelectCount to 5.
        /// </summary>
        public int SelectIndex
        {
            get { return _selectIdex; }
            set
            {
                _selectIdex = value;
                count.selectedIndex = _selectIdex;
                SelectCount = _list[_selectIdex];
            }
        }
        
        public OrderCompleteCountSelectedBtn LastBtn;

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
            Reload();
            SelectIndex = 0;
            NotificationCenter.Default.Register("UserDataReload", this, msg =>
            {
                Reload();
            });
        }

        public void Reload()
        {
            int i = 1;
            _list = DataHandler<OrderDataHandler>.Instance.GetMultigroupOrderList();
            foreach (var value in _list)
            {
                var btn = this.GetChild(string.Format("btn{0}", i)) as OrderCompleteCountSelectedBtn;
                btn.Count = value;
                btn.SelectIndex = i - 1;
                i++;
                // i is incremented before this check, so it reaches 4 right after the third
                // button. LastBtn is therefore btn3, and stays unset when the list has fewer than
                // three entries.
                if (i == 4)
                    LastBtn = btn;
            }
        }
        
        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("UserDataReload", this, null);
        }

        public static OrderCompleteCountSelectedNode CreateInstance()
        {
            return UIPackage.CreateObject("EducationUI", "OrderCompleteCountSelectedNode") as OrderCompleteCountSelectedNode;
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            count = GetControllerAt(0);
            btn1 = GetChildAt(1) as OrderCompleteCountSelectedBtn;
            btn2 = GetChildAt(2) as OrderCompleteCountSelectedBtn;
            btn3 = GetChildAt(3) as OrderCompleteCountSelectedBtn;
        }
    }
}

/*
 * Shows a popup that lists the items the player lacks for a request, with one row per missing item
 * and a hint on how to get it. Each constructor fills _lackOreKeyCount. It either takes the list
 * directly or asks ObjectDataHandler which request entries are short. OnInit renders the rows and
 * starts a one-second countdown when a trade or order section still has super-trade time. It also
 * picks one target item, which the OK button uses to open the matching furnace tab before closing.
 * Dispose stops both countdowns.
 */
using System;
using System.Collections.Generic;
using CommonUI;
using FairyGUI;
using UnityEngine;
using GameUISource;
using GameLib.NotificationCenter;
namespace EducationUI
{
    public class GetOreTipsWinsow:PopupWindow<GetOreTipsNode>
    {
        private DateTimeFormatter _dateTimeFormatter;
        List<ObjectKeyCount> _lackOreKeyCount;
        string _title;
        TradeData _tradeData;
        OrderSectionData _sectionData;
        /// <summary>
        /// OnInit picks this item from the lacking list. It decides whether the close button is
        /// hidden and which tab OkBtnEvent opens, and it stays null when no entry qualifies.
        /// </summary>
        ObjectConfig _targetObj;
    
        public GetOreTipsWinsow(string title, List<ObjectKeyCount> lackOreKeyCount) {
            this.PackageName = "EducationUI";
            this.ResourceName = "GetOreTipsNode";
            _lackOreKeyCount = lackOreKeyCount;
            _title = title;


        }

        /// <summary>
        /// Only this constructor and the OrderSectionData one keep data with a countdown, so only
        /// they can switch the popup to the "super" page in OnInit.
        /// </summary>
        public GetOreTipsWinsow(string title, TradeData data) {
            this.PackageName = "EducationUI";
            this.ResourceName = "GetOreTipsNode";
            _title = title;
            _tradeData = data;
            _lackOreKeyCount =ConfigHandler<ObjectDataHandler>.Instance.GetLackCountList(_tradeData.RequestList, true);
        }

        public GetOreTipsWinsow(string title, OrderSectionData data) {
            this.PackageName = "EducationUI";
            this.ResourceName = "GetOreTipsNode";
            _title = title;
            _sectionData = data;
            _lackOreKeyCount =ConfigHandler<ObjectDataHandler>.Instance.GetLackCountList(_sectionData.RequestList, true);
        }


        /// <summary>
        /// In the single-item form, any existing list is emptied first, so the popup shows exactly
        /// this one entry.
        /// </summary>
        public GetOreTipsWinsow(string title, ObjectKeyCount data) {
            this.PackageName = "EducationUI";
            this.ResourceName = "GetOreTipsNode";
            _title = title;
            if (ObjectConvert.isNull(_lackOreKeyCount))
            {
                _lackOreKeyCount = new List<ObjectKeyCount>();
            }
            
            _lackOreKeyCount.Clear();
            _lackOreKeyCount.Add(data);
        }

        public override void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null) {
            this.addRemovedFromStageEvent(removedFromStageEvent);
            this.CloseBtnEvent();
        }


        public override void Dispose() {
            // Both timers are removed whichever constructor was used, because a repeating FairyGUI
            // timer keeps calling its callback until it is removed.
            Timers.inst.Remove(ReloadTradeRemainingTime);
            Timers.inst.Remove(ReloadSectionRemainingTime);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
            base.Dispose();
        }

        protected override void OnInit() {
            base.OnInit();
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Hour, DateTimeFormatType.Colon,3);
            this.mainNode.commonNode.title = _title;
            // The renderer has to be set before numItems, because in FairyGUI setting numItems is
            // what creates and renders the rows.
            _mainNode.tipsList.itemRenderer = this.ListItemRenderer;
            _mainNode.tipsList.numItems = _lackOreKeyCount.Count;
            if (_tradeData != null && _tradeData.SuperTradeRemainingTime > 0)
            {
                this.mainNode.type.selectedPage = "super";
                // The timer fires every second, and a repeat count of 0 means FairyGUI keeps it
                // running until it is removed. The direct call below fills the label at once
                // instead of waiting for the first tick.
                Timers.inst.Add(1f,0,ReloadTradeRemainingTime);
                ReloadTradeRemainingTime();
            }
            else if (_sectionData != null && _sectionData.SuperTradeRemainingTime > 0)
            {
                this.mainNode.type.selectedPage = "super";
                Timers.inst.Add(1f,0,ReloadSectionRemainingTime);
                ReloadSectionRemainingTime();
            }

            string objType = string.Empty;
            
            int FuseTimeMax = 0;
            int FactoryUniteCountMax = 0;
            
            // Chooses _targetObj. Complex items win over ores, and among complex items the one
            // with the longest FuseTime is kept. Ores count only while no complex item has been
            // seen. An ore replaces the target when its Fid exceeds FactoryUniteCountMax, which is
            // 0 here, so the last ore with Fid above 0 is kept. Example: ore(Fid 3),
            // complex(FuseTime 60), complex(FuseTime 90) ends on the 90 item, while ore(Fid 2),
            // ore(Fid 5) ends on the Fid 5 ore.
            foreach (var lackKey in _lackOreKeyCount)
            {
                const string COMPLEX = "complex";
                const string ORE = "ore";

                var objConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(lackKey.Key);

                if (objConfig.Type == COMPLEX)
                {
                    objType = COMPLEX;
                    var complexData = DataHandler<ComplexDataHandler>.Instance.GetConfigData(objConfig.Fid);
                    if (complexData.FuseTime > FuseTimeMax )
                    {
                        FuseTimeMax = complexData.FuseTime;
                        _targetObj = objConfig;
                    }
                }


                if (objType != COMPLEX && objConfig.Type == ORE && objConfig.Fid > FactoryUniteCountMax)
                {
                    objType = ORE;
                    _targetObj = objConfig;
                }
            }


            // When the target is an ore the close button is hidden, so the popup is dismissed
            // through the OK button.
            if (_targetObj != null && _targetObj.Type == "ore")
            {
                this.mainNode.closeButton.visible = false;
            }

            
            this.mainNode.okBtn.onClick.Add(OkBtnEvent);
        }
        
        void ListItemRenderer(int index, GObject obj)
        {
            var cell =  obj as GetOreTipsCellNode;
            var objKey = ListConvert.objectValue(_lackOreKeyCount, index);
            var objConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objKey.Key);
            // Icons are FairyGUI rich-text img tags that point into the OreIconUI package. The
            // item's Fid selects the ComplexIcon or OreDropIcon asset, and every non-complex entry
            // gets the upgrade hint.
            if (objConfig.Type == "complex")
            {
                var str =string.Format( "<img src='ui://OreIconUI/ComplexIcon{0}' width='150' height='150'/>",objConfig.Fid);
                var tips = str + Common.LocalizedStringForKey("Craft at furnace");
                cell.label.text = tips;
            }
            else
            {
                var complexSrt =string.Format( "<img src='ui://OreIconUI/OreDropIcon{0}' width='150' height='150'/>",objConfig.Fid);
                var complexTips = complexSrt + Common.LocalizedStringForKey("Upgrade cowboy on this layer to increase the output");
                cell.label.text = complexTips;
            }
        }

        /// <summary>
        /// Runs each second while the trade's super time is positive. Once that time reaches 0 or
        /// below, the popup drops to the "ordinary" page and the timer unregisters itself.
        /// </summary>
        private void ReloadTradeRemainingTime(object param = null)
        {
            mainNode.timeLabel.text = _dateTimeFormatter.GetFormatString(_tradeData.SuperTradeRemainingTime);
            if (_tradeData.SuperTradeRemainingTime <= 0)
            {
                mainNode.type.selectedPage = "ordinary";
                Timers.inst.Remove(ReloadTradeRemainingTime);
            }
        }
        
        /// <summary>
        /// Works the same way as ReloadTradeRemainingTime, but reads the order section's remaining
        /// time.
        /// </summary>
        private void ReloadSectionRemainingTime(object param = null)
        {
            mainNode.timeLabel.text = _dateTimeFormatter.GetFormatString(_sectionData.SuperTradeRemainingTime);
            if (_sectionData.SuperTradeRemainingTime <= 0)
            {
                mainNode.type.selectedPage = "ordinary";
                Timers.inst.Remove(ReloadSectionRemainingTime);
            }
        }
        
        /// <summary>
        /// For a complex target, this first refreshes the fuse selection and then opens the tab
        /// that matches ComplexLevel: 1 is junior, 2 is senior and any other level is master. An
        /// ore target or a null target just closes the popup.
        /// </summary>
        void OkBtnEvent()
        {
            if (false == ObjectConvert.isNull(_targetObj))
            {
                if (_targetObj.Type == "complex")
                {
                    EducationNode.educationNode.FuseSelectedEventAndReloadNow(false);
                    var complexData = DataHandler<ComplexDataHandler>.Instance.GetConfigData(_targetObj.Fid);
                    if (complexData.ComplexLevel ==1)
                    {
                        EducationNode.educationNode.JuniorTabEvent();
                    }
                    else if (complexData.ComplexLevel ==2)
                    {
                        EducationNode.educationNode.SeniorTabEvent();
                    }
                    else
                    {
                        EducationNode.educationNode.MasterTabEvent();
                    }
                    
                }
            }
            
            this.CloseBtnEvent();
        }
        
      
    }
}

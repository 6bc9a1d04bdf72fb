/*
 * Confirmation popup shown before marching out. It fills a localized message with the total troop
 * count and the number of missing troops. OK runs the caller's callback, and Cancel only closes
 * the window.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;
/*
 * 备战 出征弹窗
*/

namespace CommonUI
{
    public class BattlePrepareInfoWindow : PopupWindow<BattlePrepareInfoNode>
    {
        //资源加载源
        BaseUISource _uiSource;
        //出战数量   
        private int _counAll;
        //少兵数量
        private int _lessCount;
        private AlertWindowCancelEvent _doEvent;
        public BattlePrepareInfoWindow(int countAll, int lessCount, AlertWindowCancelEvent doEvent) : base()
        {
            _uiSource = new BaseUISource(true, new string[] { "CommonUI" });
            AddUISource(_uiSource);

            PackageName = "CommonUI";
            ResourceName = "BattlePrepareInfoNode";

            _counAll = countAll;
            _lessCount = lessCount;
            _doEvent = doEvent;
        }

        protected override void OnInit()
        {
            base.OnInit();

            //赋值
            _mainNode.okButton.onClick.Add(battleEvent);
            _mainNode.cancelButton.onClick.Add(CloseBtnEvent);

            // The localized format string receives countAll as {0} and lessCount as {1}.
            _mainNode.desLabel.text = string.Format(Common.LocalizedStringForKey("BattlePrepareInfoNodeTipsKey"), _counAll, _lessCount);

        }
        //出征
        private void battleEvent()
        {

            // The callback runs at most once: it is cleared after the first press, so later OK
            // presses do nothing. The OK handler does not close the window itself.
            if (_doEvent != null)
            {
                _doEvent();
            }
            _doEvent = null;
        }
    }
}

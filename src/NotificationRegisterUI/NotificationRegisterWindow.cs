/*
 * Shows a description with a confirm button. The button closes the popup and then calls the
 * supplied OK callback once. OnInit sets the text and uses a smaller font for French and German.
 * The show animation waits before dimming the modal layer, then scales the popup up past full size
 * and back while it fades in.
 */
using FairyGUI;
using DG.Tweening;
using CommonUI;
using NotificationRegisterUI;

namespace NotificationRegisterUI
{
    public class NotificationRegisterWindow : PopupWindow<NotificationRegisterNode>
    {
        private string _desc;
        private BaseUISource _uiSource;

        public event AlertWindowOkEvent _okEvent;

        public NotificationRegisterWindow(string desc, AlertWindowOkEvent okEvent)
        {
            _desc = desc;
            _okEvent = okEvent;
            _uiSource = new BaseUISource(true, "NotificationRegisterUI");
            AddUISource(_uiSource);
            
            BackgroundAlpha = 0;
            PackageName = "NotificationRegisterUI";
            ResourceName = "NotificationRegisterNode";
        }

        public override void Dispose()
        {
            _uiSource.RemovePackage();
            
            base.Dispose();
        }

        protected override void OnInit()
        {
            base.OnInit();
            _mainNode.confirmButton.onClick.Add(ConfirmBtnEvent);
            _mainNode.descLabel.text = _desc;
            // The text format is edited as a local copy and assigned back to the label, so the new
            // size takes effect.
            var tf = _mainNode.descLabel.textFormat;
            if(Common.GetCurrentLanguage() == "fr" || Common.GetCurrentLanguage()=="de" )
            {
                tf.size = 90;
            }
            else
            {
                tf.size = 110;
                
            }
            _mainNode.descLabel.textFormat = tf;
        }

        private void ConfirmBtnEvent()
        {
            // The close is requested before the callback runs. The callback is then cleared so
            // that repeated clicks cannot invoke it a second time.
            CloseBtnEvent();
            if (_okEvent != null)
            {
                _okEvent();
                _okEvent = null;
            }
        }

        protected override void ShowAnimation(TweenCallback callback)
        {
            SetPivot(0.5f, 0.5f);
            SetScale(0.6f, 0.6f);
            alpha = 0;

            var seq = FairyGUIAction.CreateSequence(this);
            // The modal layer is dimmed to 0.75 only after 1.5 seconds, and the popup's fade and
            // scale tweens follow that delay.
            seq.AppendInterval(1.5f).AppendCallback(() =>
            {
                GRoot.inst.modalLayer.alpha = 0.75f;
            });
            // Both steps divide by 2.4, so the overshoot to 1.05 takes about 0.167 s and the
            // settle back to 1 takes 0.125 s.
            seq.Append(this.DoTweenScale(new UnityEngine.Vector2(1.05f, 1.05f), 0.4f / 2.4f)).Join(this.DoTweenFade(1, 0.4f / 2.4f));
            seq.Append(this.DoTweenScale(new UnityEngine.Vector2(1f, 1f), 0.3f / 2.4f)).OnComplete(callback);
            // Worked example of the total duration: 1.5 + 0.167 + 0.125 gives about 1.79 s, which
            // is stored as the show-animation time.
            DoShowAnimationTime = seq.Duration();
        }
    }
}

/*
 * Shows a short tip text and plays the component's first transition. The node hides again when the
 * transition reaches its "hide" hook.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
    public partial class ConfirmAniNode : GComponent
    {
        private string _content;
        /// <summary>
        /// Write-only. Setting it updates the label at once without playing the animation.
        /// </summary>
        public string content
        { 
            set {
                _content = value;
                Reload();
            } 
        }

        private void Reload()
        {
            tipsLabel.text = _content;
        }

        public void playAni(string str, float y)
        {
            visible = true;
            tipsLabel.text = str;
            // Moves the node vertically before playing; the other overload keeps the current y.
            this.y = y;
            showAni.Play();
            // Registered after Play on every call; when the transition reaches "hide", the node
            // becomes invisible.
            showAni.SetHook("hide", delegate () {
                visible = false;
            });
        }

        public void playAni(string str)
        {

            visible = true;
            tipsLabel.text = str;
            showAni.Play();
            showAni.SetHook("hide", delegate () {

                visible = false;
            });
        }

        public static ConfirmAniNode CreateInstance()
        {
            return (ConfirmAniNode)UIPackage.CreateObject("CommonUI", "ConfirmAniNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            tipsLabel = (GTextField)this.GetChildAt(1);
            // Transition 0 is the animation, and tipsLabel is child 1; child 0 is not bound.
            showAni = this.GetTransitionAt(0);
        }
    }
}

/*
 * Wraps a prop icon with a Spine effect that plays an unlock or upgrade clip and reports back
 * partway through. Awake builds the skeleton hidden and subscribes to its events. Each play call
 * stores a callback, hides the unlock icon and shows the effect, and the first change event
 * afterwards runs the callback once. Dispose removes the event handler.
 */
using UnityEngine;
using FairyGUI;
using Spine.Unity;

namespace UnlockMantoUI
{
    public class UnlockPropNode : GComponent
    {
        public GLabel propNode;
        public GGraph saNode;
        public GImage unlockIcon;

        SkeletonAnimation _sa;

        public const string URL = "ui://ohybhit5vla24";

        public static UnlockPropNode CreateInstance()
        {
            return (UnlockPropNode)UIPackage.CreateObject("UnlockMantoUI", "UnlockPropNode");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            propNode = (GLabel)GetChildAt(0);
            saNode = (GGraph)GetChildAt(1);
            unlockIcon = (GImage)GetChildAt(2);
        }
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }
        public override void Dispose()
        {
            if(_sa != null)
            {
                _sa.state.Event -= stateEvent;
                _sa = null;
            }
            
            base.Dispose();
        }

        void Awake()
        {
            _sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_296", 2f, saNode);
            _sa.state.Event += stateEvent;
            saNode.visible = false;
        }

        /// <summary>
        /// Matches on the event's string form; the stored callback is cleared after it runs, so
        /// later change events do nothing until the next play call.
        /// </summary>
        private void stateEvent(Spine.TrackEntry trackEntry, Spine.Event e)
        {
            string tmpEventName = e.ToString();
            Common.Log("stateEvent eventName " + tmpEventName);
            if (tmpEventName == "change" && _onComplete != null)
            {
                _onComplete();
                _onComplete = null;
            }
        }

        /// <summary>
        /// Only one pending callback is held; a second play call before change fires replaces the
        /// first.
        /// </summary>
        PlayCompleteCallback _onComplete;
        public void PlayUnlockAni(PlayCompleteCallback onComplete)
        {
            this._onComplete = onComplete;
            unlockIcon.visible = false;
            saNode.visible = true;
            _sa.setAnimation("ui1", false);
        }
        public void PlayUpgradeAni(PlayCompleteCallback onComplete)
        {
            this._onComplete = onComplete;
            unlockIcon.visible = false;
            saNode.visible = true;
            _sa.setAnimation("ui2", false);
        }

    }
}

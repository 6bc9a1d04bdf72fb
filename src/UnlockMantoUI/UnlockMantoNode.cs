/*
 * Plays the popup shown when a manto layer unlocks a speed-up prop. MantoId writes the layer
 * number into the localized label. ReloadData fills the prop icon and name from a
 * SpeedUpPropsConfig. PlayAni chains the intro transition, the prop node's unlock animation and
 * the closing transitions, then calls back.
 */
using UnityEngine;
using FairyGUI;
using Spine.Unity;

namespace UnlockMantoUI
{
    public class UnlockMantoNode : GComponent
    {
        public GGraph bgNode;
        public GImage effectBg;
        public GTextField mantoLabel;
        public GTextField propNameLabel;
        public UnlockPropNode propNode;
        public GTextField unlockLabel;
        public TaptoNode tapNode;
        public Transition playAni;
        public Transition playEffectBgAni;
        public Transition playLabelAni;
        public const string URL = "ui://ohybhit5vla20";

        int _mantoId;
        public int MantoId
        {
            get
            {
                return _mantoId;
            }
            set
            {
                _mantoId = value;
                mantoLabel.text = string.Format(Common.LocalizedStringForKey("Layer [color=#fcff00]{0}[/color]"), _mantoId);
            }
        }

        public static UnlockMantoNode CreateInstance()
        {
            return (UnlockMantoNode)UIPackage.CreateObject("UnlockMantoUI", "UnlockMantoNode");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bgNode = (GGraph)GetChildAt(0);
            effectBg = (GImage)GetChildAt(1);
            mantoLabel = (GTextField)GetChildAt(2);
            propNameLabel = (GTextField)GetChildAt(3);
            propNode = (UnlockPropNode)GetChildAt(4);
            unlockLabel = (GTextField)GetChildAt(5);
            tapNode = (TaptoNode)GetChildAt(6);
            playAni = GetTransitionAt(0);
            playEffectBgAni = GetTransitionAt(1);
            playLabelAni = GetTransitionAt(2);
        }
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        void Awake()
        {
            
        }

        private SpeedUpPropsConfig _upgradePropsData;
        private CommonUI.SpeedUpPropsIconNode _propNode;
        /// <summary>
        /// Must run before PlayAni, whose final step uses _propNode. It hides the rate label and
        /// shows the unlock icon; PlayUnlockAni later hides the icon, and PlayAni shows the rate
        /// again.
        /// </summary>
        public void ReloadData(SpeedUpPropsConfig upgradePropsData)
        {
            _upgradePropsData = upgradePropsData;
            propNameLabel.text = Common.LocalizedStringForKey(upgradePropsData.ObjectConfig.Title);
            _propNode = propNode.propNode as CommonUI.SpeedUpPropsIconNode;
            _propNode.Config = upgradePropsData.ObjectConfig;
            _propNode.colorStatus.selectedPage = "green";
            _propNode.rateLabel.visible = false;
            propNode.unlockIcon.visible = true;
        }

        /// <summary>
        /// Callback kept until the label transition ends; it is cleared after one call, so it runs
        /// at most once per PlayAni.
        /// </summary>
        PlayCompleteCallback _onComplete;
        public void PlayAni(PlayCompleteCallback onComplete)
        {
            this._onComplete = onComplete;
            // Order: intro transition, then the prop's unlock animation until its Spine change
            // event. Next the effect-background and label transitions start together and the rate
            // label appears; the callback waits for the label transition.
            playAni.Play(() =>
            {
                
                propNode.PlayUnlockAni(() =>
                {
                    playEffectBgAni.Play();
                    playLabelAni.Play(() => {
                        if (_onComplete != null)
                        {
                            _onComplete();
                            _onComplete = null;
                        }
                    });
                    _propNode.rateLabel.visible = true;
                });
            });

        }

    }
}

/*
 * Plays the popup shown when a manto layer upgrades a speed-up prop. MantoId writes the layer
 * number into the localized name label. ReloadData fills two icons from one SpeedUpPropsConfig:
 * the first in green, the second with the config's LastRateText. PlayAni chains the intro
 * transition, the prop node's upgrade animation and three closing transitions, then calls back.
 */
using UnityEngine;
using FairyGUI;
using Spine.Unity;

namespace UnlockMantoUI
{
    public class UpgradeMantoNode : GComponent
    {
        public GGraph bgNode;
        public GImage effectBg;
        public GTextField nameLabel;
        public GTextField propNameLabel;
        public UnlockPropNode propNode;
        public GImage upgradeArror;
        public GLabel propNode2;
        public GTextField improveLabel;
        public TaptoNode tapNode;
        public Transition playAni;
        public Transition playEffectBgAni;
        public Transition playShowPropAni;
        public Transition playLabelAni;

        public const string URL = "ui://ohybhit5vla28";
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
                nameLabel.text = string.Format(Common.LocalizedStringForKey("Layer [color=#fcff00]{0}[/color]"), _mantoId);
            }
        }

        public static UpgradeMantoNode CreateInstance()
        {
            return (UpgradeMantoNode)UIPackage.CreateObject("UnlockMantoUI", "UpgradeMantoNode");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bgNode = (GGraph)GetChildAt(0);
            effectBg = (GImage)GetChildAt(1);
            nameLabel = (GTextField)GetChildAt(2);
            propNameLabel = (GTextField)GetChildAt(3);
            propNode = (UnlockPropNode)GetChildAt(4);
            upgradeArror = (GImage)GetChildAt(5);
            propNode2 = (GLabel)GetChildAt(6);
            improveLabel = (GTextField)GetChildAt(7);
            tapNode = (TaptoNode)GetChildAt(8);
            playAni = GetTransitionAt(0);
            playEffectBgAni = GetTransitionAt(1);
            playShowPropAni = GetTransitionAt(2);
            playLabelAni = GetTransitionAt(3);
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
        /// Must run before PlayAni, whose last step shows _propNode's rate label; unlike the unlock
        /// popup, nothing here hides that label or shows the unlock icon.
        /// </summary>
        public void ReloadData(SpeedUpPropsConfig upgradePropsData)
        {
            _upgradePropsData = upgradePropsData;
            propNameLabel.text = Common.LocalizedStringForKey(upgradePropsData.ObjectConfig.Title);
            _propNode = propNode.propNode as CommonUI.SpeedUpPropsIconNode;
            _propNode.Config = upgradePropsData.ObjectConfig;
            _propNode.colorStatus.selectedPage = "green";

            // propNode2 is cast to SpeedUpPropsIconNode, so the package must give that child this
            // type.
            CommonUI.SpeedUpPropsIconNode tmpProp2 = propNode2 as CommonUI.SpeedUpPropsIconNode;
            tmpProp2.Config = upgradePropsData.ObjectConfig;
            tmpProp2.rateLabel.text = _upgradePropsData.LastRateText;
            // For the config with Id 6, the second icon's rate text is left blank instead of
            // showing LastRateText.
            if (upgradePropsData.Id == 6)
            {
                tmpProp2.rateLabel.text = string.Empty;
            }
        }

        /// <summary>
        /// Cleared after one call, so the callback runs at most once per PlayAni.
        /// </summary>
        PlayCompleteCallback _onComplete;
        public void PlayAni(PlayCompleteCallback onComplete)
        {
            this._onComplete = onComplete;
            // Order: intro, then the upgrade clip until its Spine change event. Next the
            // show-prop, effect-background and label transitions start together and the first
            // icon's rate label appears; the callback waits only for the label transition.
            playAni.Play(() =>
            {

                propNode.PlayUpgradeAni(() =>
                {
                    playShowPropAni.Play();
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

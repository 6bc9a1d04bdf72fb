/*
 * Floating +N or -N income label that pops in, rises and fades out, and is reused from a pool.
 * Reload fills the icon and text, builds the tween sequence and stores its length. OnUpdate then
 * counts frame time until that length passes and sets isDone. The owner that set objectPool
 * watches isDone and calls Stop, which hands the node back and clears the timer for its next
 * Reload.
 */
using System;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class IncomeCountNode : GComponent
    {
        /// <summary>
        /// Set by the creator before Reload; Stop returns the node through it and then clears it.
        /// </summary>
        public IObjectPool objectPool;

        public bool isDone;

        public bool isAdd;

        private float _delay;

        /// <summary>
        /// Frame time accumulated since the last Stop; OnUpdate compares it with _delay.
        /// </summary>
        private float _currentDelay;

        public Controller status;
        public GLoader oreIcon;
        public GTextField countLabel;
        public SpeedUpPropsIconNode speedUpPropsNode;
        public const string URL = "ui://qplaitbvpfu6ta7q";

        public float delay
        {
            get
            {
                return _delay;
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

        #region function

        private void Awake()
        {
        }

        private void OnDestroy()
        {
        }

        /// <summary>
        /// Returns the total animation length in seconds. Example: index 2 gives 0.1 + 2*15/30 =
        /// 1.1 s of waiting, then 0.1 + 0.1 s of pop and 1.2 s of rise, 2.5 s in all.
        /// </summary>
        public float Reload(ObjectKeyCount product, int index, float scale, int mantoId = 0)
        {
            isDone = false;
            alpha = 1f;
            status.selectedPage = "get";

            var objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(product.Key);
            oreIcon.icon = objectConfig.FullUrl;

            speedUpPropsNode.visible = false;
            // Speed-up props show their own icon node instead of the loader, so the loader icon is
            // cleared.
            if (objectConfig.Type == "speedUpProps") {
                oreIcon.icon = null;
                speedUpPropsNode.visible = true;
                speedUpPropsNode.Config = objectConfig;
            }

            // Stays hidden until the sequence's show callback fires after the stagger delay.
            visible = false;

            string label;
            if (mantoId > 0) {
                var rate = DataHandler<SpeedUpPropsDataHandler>.Instance.GetMantoSpeedRate(objectConfig.Fid, mantoId);
                // A multiplier label appears only for ore when mantoId is above zero and the rate
                // is above 1. Its color depends on whether the ore's speed-up data has a
                // RemainTime of zero or more. All other cases fall back to a plain sign chosen by
                // isAdd.
                if (objectConfig.Type == "ore" && rate > 1) {
                    var speedUpPropsData = DataHandler<SpeedUpPropsDataHandler>.Instance.GetSingleOrePropsData(objectConfig.Fid);
                    var inSpeeding = speedUpPropsData != null && speedUpPropsData.RemainTime >= 0;

                    if (inSpeeding) {
                        label = string.Format("[color=#FC5664]+{0} (X{1})[/color]", ObjectConvert.toMPString(product.Count), rate);
                    } else {
                        label = string.Format("[color=#FFFF00]+{0} (X{1})[/color]", ObjectConvert.toMPString(product.Count), rate);
                    }
                } else {
                    label = isAdd ? "+" + ObjectConvert.toMPString(product.Count) : "-" + ObjectConvert.toMPString(product.Count);
                }
            } else {
                label = isAdd ? "+" + ObjectConvert.toMPString(product.Count) : "-" + ObjectConvert.toMPString(product.Count);
            }

            countLabel.text = label;


            // The move target is base.y - 200, read now, so the position must be set before
            // Reload. The fade is joined to the rise and runs over the same 1.2 s, and each index
            // step adds half a second of stagger.
            Sequence sequence = this.CreateSequence();
            sequence.AppendInterval(0.1f)
                .AppendInterval(((float)(index * 15) / 30f))
                .AppendCallback(FairyGUIAction.showCallBack(this))
                .Append(this.DoTweenScale(new Vector2(1.1f, 1.1f) * scale, 0.1f))
                .Append(this.DoTweenScale(Vector2.one * scale, 0.1f))
                .Append(this.DoTweenMoveY(base.y - 200, 1.2f))
                .Join(this.DoTweenFade(0f, 1.2f).SetEase(Ease.InExpo));
                
            // Duration(false) gives one loop's length, which OnUpdate uses as the finish time.
            this._delay = sequence.Duration(false);
            return this._delay;
        }
        #endregion

        #region Public
        protected override void OnUpdate()
        {
            base.OnUpdate();

            // Once finished, the timer stops advancing until Stop resets it.
            if (this.isDone)
            {
                return;
            }

            this._currentDelay += Time.deltaTime;
            if (this._currentDelay >= this._delay)
            {
                this.isDone = true;
                return;
            }

        }

        public void Stop()
        {
            // The node goes back to the pool before objectPool is cleared, because the call needs
            // that reference. Resetting _currentDelay here is what lets the next Reload time from
            // zero.
            this.objectPool.ReturnToPool(this);
            this._currentDelay = 0;
            this.objectPool = null;
            this.isDone = false;
            this.removeFromParent();
        }
        #endregion

        public static IncomeCountNode CreateInstance()
        {
            return (IncomeCountNode)UIPackage.CreateObject("CommonUI", "IncomeCountNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            oreIcon = (GLoader)GetChildAt(0);
            countLabel = (GTextField)GetChildAt(1);
            speedUpPropsNode = (SpeedUpPropsIconNode)GetChildAt(2);
        }
    }
}

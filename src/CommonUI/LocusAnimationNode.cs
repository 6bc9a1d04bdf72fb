/*
 * Runs pooled reward animations on four stacked layers: object icons flying along named locus
 * paths, floating income counts and one-shot effects. The Create methods take nodes from one
 * shared GObjectPool, place them on their layer and track them in a list. LocusUpdate is
 * registered as a per-frame timer in Awake and removed in OnDestroy. It polls each tracked node's
 * isDone, returns finished ones to the pool and, for resource pickups, pumps the gold bar or
 * switches the dollar loop sound. Income and effect nodes get this component as their objectPool,
 * and IncomeCountNode.Stop returns itself through it.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using UnityEngine;
using EducationUI;
using DG.Tweening;

namespace CommonUI
{
    public class LocusAnimationNode : GComponent, IObjectPool
    {
        /// <summary>
        /// Counter behind the sequential locus names; it only grows and is read modulo 10.
        /// </summary>
        public int LocusIndex;
        private GObjectPool _pool;
        private List<ObjectLocusNode> _objectLocusNodes;
        private List<IncomeCountNode> _incomeCountNodes;
        private List<EffectPoolNode> _effectPoolNodes; 

        public Controller status;
        public GComponent locusAnimationNode;
        public GComponent resourceAnimationNode;
        public GComponent oreAnimationNode;
        public GComponent oreEffectNode;
        public const string URL = "ui://qplaitbvqrrcta7n";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            this.Awake();
        }

        public override void Dispose()
        {
            this.OnDestroy();

            base.Dispose();
        }

        #region function

        private void Awake()
        {
            // Pooled objects wait under this component's container transform while unused.
            this._pool = new FairyGUI.GObjectPool(this.container.cachedTransform);
            this._objectLocusNodes = new List<ObjectLocusNode>();
            this._incomeCountNodes = new List<IncomeCountNode>();
            this._effectPoolNodes = new List<EffectPoolNode>();
            // Paired with the Remove in OnDestroy; without that, the timer would keep calling
            // LocusUpdate on a disposed node.
            Timers.inst.AddUpdate(LocusUpdate);
        }

        private void OnDestroy()
        {
            Timers.inst.Remove(LocusUpdate);
            this._objectLocusNodes.Clear();
            this._incomeCountNodes.Clear();
            this._effectPoolNodes.Clear();
            this._pool.Clear();
        }

        /// <summary>
        /// True while the dollar loop sound is playing, so the sound starts once and stops once per
        /// run of dollar arrivals.
        /// </summary>
        private bool _dollarSfxSwitch;

        public ObjectNode CreateObjectNode(Vector2 startPos, ObjectConfig objectData, bool pivotAsAnchor, float scale = 1f)
        {
            // GetFromPool makes it visible. A speedUpProps object hides the loader node and shows
            // its props node, and other types do the reverse.
            var obj = this.GetFromPool("ui://qplaitbvf5gjta7p") as ObjectNode;
            obj.objectData = objectData;
            obj.node.url = objectData.FullUrl;
            if (objectData.Type == "speedUpProps") {
                obj.speedUpPropsNode.Config = objectData;
            }
            obj.node.visible = objectData.Type != "speedUpProps";
            obj.speedUpPropsNode.visible = !obj.node.visible;


            this.resourceAnimationNode.AddChild(obj);

            // With the pivot as anchor, startPos gives the icon's center; otherwise it gives the
            // top-left corner.
            if (pivotAsAnchor) {
                obj.SetPivot(0.5f, 0.5f, true);
            } else {
                obj.SetPivot(0, 0);
            }

            obj.xy = startPos;
            obj.scale = Vector2.one * scale;
            return obj;
        }

        public ObjectLocusNode CreateObjectLocusNode(ObjectNode objectNode, Vector2 startPos, Vector2 endPos, bool random, string locusName = null)
        {
            var objectLocusNode = this.GetFromPool("ui://qplaitbvyecxta7o") as ObjectLocusNode;
            this.locusAnimationNode.AddChild(objectLocusNode);
            objectLocusNode.obj = objectNode;

            string name;
            // Random picks add 1 to toCCRandomIndex(9). Sequential picks cycle locus1 to locus9
            // and then locus0; for example, LocusIndex 9 becomes 10 and gives locus0.
            if (random) {
                name = string.Format("locus{0}", IntConvert.toCCRandomIndex(9) + 1);
            } else {
                LocusIndex += 1;
                name = string.Format("locus{0}", LocusIndex % 10);   
            }

            objectLocusNode.Reload(startPos, endPos, name, locusName);
            // The tracked locus node holds the ObjectNode in obj, so LocusUpdate can release both
            // together.
            this._objectLocusNodes.Add(objectLocusNode);

            return objectLocusNode;
        }

        public IncomeCountNode CreateIncomeCountNode(ObjectKeyCount product, int index, Vector2 startPos, bool isAdd = true, float scale = 1f, int mantoId = 0)
        {
            var incomeCountNode = this.GetFromPool(IncomeCountNode.URL) as IncomeCountNode;
            this.oreAnimationNode.AddChild(incomeCountNode);
            // These fields are set before Reload. objectPool lets the node return itself, and
            // Reload reads position and isAdd for the rise target and the sign.
            incomeCountNode.objectPool = this;
            incomeCountNode.position = startPos;
            incomeCountNode.isAdd = isAdd;
            incomeCountNode.Reload(product, index, scale, mantoId);

            this._incomeCountNodes.Add(incomeCountNode);
            return incomeCountNode;
        }

        public EffectPoolNode CreateEffectPoolNode(Vector2 startPos, Vector2 size, float scale = 1f, bool changePivot = true)
        {
            var effectPoolNode = this.GetFromPool("ui://qplaitbvpfu6ta7r") as EffectPoolNode;
            this.oreEffectNode.AddChild(effectPoolNode);
            effectPoolNode.objectPool = this;
            // The node is shifted down by half the size: startPos (100, 50) with size (80, 60)
            // puts it at (100, 80).
            effectPoolNode.xy = startPos + new Vector2(0, size.y / 2f);
            effectPoolNode.fileName = "eft_ui_206";
            if (changePivot) {
                effectPoolNode.SetPivot(0.5f, 0.5f);
                effectPoolNode.SetScale(scale, scale);
            } else {
                effectPoolNode.SetPivot(0, 0);
                effectPoolNode.SetScale(1, 1);
            }
            effectPoolNode.Reload("ui1");

            this._effectPoolNodes.Add(effectPoolNode);

            return effectPoolNode;
        }

        private void LocusUpdate(object param = null)
        {
            // Only finished locus nodes are handled; unfinished ones wait for a later frame.
            foreach (var objectLocusNode in this._objectLocusNodes)
            {
                if (!objectLocusNode.isDone)
                {
                    continue;
                }

                var obj = objectLocusNode.obj;
                if (obj.objectData.Type == "resource") {
                    if (obj.objectData.Key == "resourceGold")
                    {
                        this.PumpGoldResourceBar();
                    }
                    else if (obj.objectData.Key == "resourceDollar")
                    {
                        // The pre-decrement runs on every dollar arrival. With dollarCount 3, the
                        // first arrival leaves 2 and starts the loop, the second leaves 1 and
                        // changes nothing, and the third leaves 0 and stops it.
                        if (--EducationNode.educationNode.dollarCount > 0 &&
                            !this._dollarSfxSwitch)
                        {
                            GameSoundManager.playSFX(CommonDefine.AddDollarLoopSFX, 1f);
                            this._dollarSfxSwitch = true;
                        }
                        else if (EducationNode.educationNode.dollarCount <= 0 &&
                                 this._dollarSfxSwitch)
                        {
                            this._dollarSfxSwitch = false;
                            GameSoundManager.stopSFX(CommonDefine.AddDollarLoopSFX);
                        }
                    }
                }

                // The icon and its locus node leave their layers and go back to the pool before
                // Stop is called on the locus node.
                this.resourceAnimationNode.RemoveChild(obj);
                this.ReturnToPool(obj);

                this.locusAnimationNode.RemoveChild(objectLocusNode);
                this.ReturnToPool(objectLocusNode);

                objectLocusNode.Stop();
            }
            // Removal waits until after the loop, because changing a List inside foreach throws.
            this._objectLocusNodes.RemoveAll(x => x.isDone);

            foreach (var incomeCountNode in this._incomeCountNodes)
            {
                if (incomeCountNode.isDone)
                {
                    // Stopping a finished income count returns it to this pool and detaches it
                    // from the income layer.
                    incomeCountNode.Stop();
                }
            }
            this._incomeCountNodes.RemoveAll(x => x.isDone);

            // Effect nodes are polled the same way as income counts.
            foreach (var effectPoolNode in this._effectPoolNodes)
            {
                if (effectPoolNode.isDone)
                {
                    effectPoolNode.Stop();
                }
            }
            this._effectPoolNodes.RemoveAll(x => x.isDone);
        }

        public void PumpGoldResourceBar()
        {
            var eduTopUI = EducationNode.educationNode;
            // Returns quietly when the education UI or either of its parts is missing, so gold
            // arrivals then have no visible effect.
            if (eduTopUI == null || eduTopUI.goldIconEffect == null || eduTopUI.statusNode == null)
            {
                return;
            }

            // The count label scales to 1.2 and back over 0.2 s, and the gold icon effect plays
            // ui1 on track 0.
            var sequence = this.CreateSequence(eduTopUI.statusNode.GoldNode.count);
            sequence.Append(eduTopUI.statusNode.GoldNode.count.DoTweenScale(Vector2.one * 1.2f, 0.1f))
                .Append(eduTopUI.statusNode.GoldNode.count.DoTweenScale(Vector2.one, 0.1f));

            eduTopUI.goldIconEffect.setAnimationForTrack(0, "ui1");
        }

        public GObject GetFromPool(string url)
        {
            // A null from the pool passes through unchanged; callers cast the result with as.
            var obj = this._pool.GetObject(url);
            if (obj != null)
            {
                obj.visible = true;
            }

            return obj;
        }

        public void ReturnToPool(GObject obj)
        {
            // Part of IObjectPool; pooled nodes holding this component as objectPool return
            // through here.
            this._pool.ReturnObject(obj);
        }
        #endregion

        public static LocusAnimationNode CreateInstance()
        {
            return (LocusAnimationNode)UIPackage.CreateObject("CommonUI", "LocusAnimationNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child order sets the drawing order: locus paths at the bottom, then icons, then
            // income counts, with effects on top.
            status = GetControllerAt(0);
            locusAnimationNode = (GComponent)GetChildAt(0);
            resourceAnimationNode = (GComponent)GetChildAt(1);
            oreAnimationNode = (GComponent)GetChildAt(2);
            oreEffectNode = (GComponent)GetChildAt(3);
        }
    }
}

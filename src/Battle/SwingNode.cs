/*
 * A timing meter with ammo. A pointer bounces across the component's width, a middle zone with a
 * centered high zone can bounce too, and the pointer's position when read gives a damage level
 * from 0 to 2. One per-frame callback, registered with Timers in ConstructFromResource and removed
 * in Dispose, drives updatePoint and updateBar. A round runs prepareRound, then startRound,
 * optionally startMoveBar, then getDamageLevelByTips. Bullet slots track ammo through each slot's
 * "used" or "unused" controller page.
 */
using Spine.Unity;
using FairyGUI;
using System;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using Battle.Model;
using Spine;
using Object = System.Object;

namespace Battle
{
    public class SwingNode : GComponent
    {
        /// <summary>
        /// Motion state for bgMid and bgHigh, which move together.
        /// </summary>
        public SwingMoveObject barObj;

        /// <summary>
        /// Page names for each bullet's status controller; the remaining ammo is the number of
        /// slots on Unused.
        /// </summary>
        public const string Unused = "unused";
        public const string Used = "used";


        /// <summary>
        /// Snapshot taken in resetBullets. Most bullet methods iterate it, so a prepareRound with
        /// same=false must come before them.
        /// </summary>
        private GObject[] _bulletNodes;

        public bool IsSelf;


        public BattleNode battleNode;
        public bool isAllCritEffect;
        public BoolObject hadPartCritEffect;

        private TipsLine _tipsLine;


        public SwingMoveObject pointObj;

        public SwingBgNode bg;
        public SwingMidNode bgMid;
        public SwingHighNode bgHigh;
        public GImage point;
        public BulletListNode bulletListNode;
        public GGraph tipsLine;


        public const string URL = "ui://14mji3uqoy7se";
        private void initBar()
        {
            bgMid.visible = false;
            barObj = new SwingMoveObject();
        }

        private void prepareRoundBar()
        {
            relocationMoveBar();
        }

        private void stopRoundBar()
        {
        }

        /// <summary>
        /// Bounces bgMid between 0 and actualWidth minus its own width, flipping the rate sign at
        /// either wall. Example: width 600, bgMid 120 wide at x 470, step +20 gives 490; 490+120
        /// exceeds 600, so x clamps to 480 and the direction reverses.
        /// </summary>
        private void updateBar(float dt)
        {
            if (barObj.status == SwingMoveStatus.Move)
            {
                Vector2 oldPoint = bgMid.xy;

                float distance = barObj.speed * barObj.rate * dt;

                float newPointX = oldPoint.x + distance;

                if (newPointX < 0)
                {
                    newPointX = 0;
                    barObj.rate *= -1;
                }
                else if (newPointX + bgMid.actualWidth > actualWidth)
                {
                    newPointX = actualWidth - bgMid.actualWidth;
                    barObj.rate *= -1;
                }

                bgMid.xy = new Vector2(newPointX, oldPoint.y);
                // Keeps bgHigh's center on bgMid's center.
                bgHigh.xy= new Vector2(newPointX+ bgMid.actualWidth * 0.5f- bgHigh.actualWidth * 0.5f, oldPoint.y);

            }
        }

        //speedRate:point speed rate.
        public void startMoveBar(float speedRate)
        {
            // The zone speed is the pointer's speed scaled by speedRate, and it starts opposite to
            // the pointer. Example: pointer 300 px/s, speedRate 0.5 gives 150 px/s. pointObj must
            // already be set by prepareRoundPoint.
            barObj.speed = pointObj.speed * speedRate;
            barObj.rate = pointObj.rate * -1;

            barObj.status = SwingMoveStatus.Move;
        }

        public void stopMoveBar()
        {
            // Re-centers the zones before stopping, so each stop leaves them centered.
            relocationMoveBar();

            barObj.status = SwingMoveStatus.Stop;
        }

        private void relocationMoveBar()
        {
            // Centers both zones horizontally and keeps their y.
            float midX = actualWidth * 0.5f;

            bgMid.xy = new Vector2(midX - bgMid.actualWidth * 0.5f, bgMid.y);

            bgHigh.xy = new Vector2(midX - bgHigh.actualWidth * 0.5f, bgHigh.y);
        }


        #region bullets

        private void initBullet()
        {
        }

        public void cleanBulletEffect()
        {
            foreach (GObject item in _bulletNodes)
            {
                BulletNode bullet = item as BulletNode;
                // Forces every slot to Over, which hides any crit layers.
                bullet.partCritStatus = CritEffectBulletStatus.Over;
            }
        }

        /// <summary>
        /// With same true, the existing slots and their used state carry over into the new round.
        /// </summary>
        private void prepareRoundBullet(HeroData data, bool same)
        {
            if (!same)
            {
                resetBullets(data.shootCount);
            }
        }

        private void resetBullets(int count)
        {
            // Earlier slots go back to the pool before count fresh ones are added. Each new slot
            // starts Unused with its crit state at Over.
            bulletListNode.bulletList.RemoveChildrenToPool();
            for (var i = 0; i < count; i++)
            {
                BulletNode bullet = (BulletNode) bulletListNode.bulletList.AddItemFromPool();
                bullet.status.selectedPage = Unused;
                bullet.partCritStatus = CritEffectBulletStatus.Over;
            }

            _bulletNodes = bulletListNode.bulletList.GetChildren();
        }

        /// <summary>
        /// Refills up to count Used slots, scanning from the first. Example: five slots with three
        /// used and count 2; the first two used slots become unused and the third stays used.
        /// </summary>
        public void addBullets(int count)
        {
            var leftCount = 0;
            foreach (BulletNode node in _bulletNodes)
            {
                if (node.status.selectedPage == Used && leftCount < count)
                {
                    node.status.selectedPage = Unused;
                    node.partCritStatus = CritEffectBulletStatus.Over;
                    leftCount++;
                }
            }
        }

        /// <summary>
        /// Consumes the last Unused slot, scanning from the end, and cancels a pending Prepare crit
        /// on that slot. With no ammo it returns false; for the own side it also shows the
        /// not-enough tip and plays every slot's effect.
        /// </summary>
        public bool checkCanShoot()
        {
            var popIndex = _bulletNodes.Length - 1;

            for (var i = popIndex; i >= 0; i--)
            {
                BulletNode node = _bulletNodes[i] as BulletNode;
                if (node.status.selectedPage == Unused)
                {
                    node.status.selectedPage = Used;

                    if (node.partCritStatus == CritEffectBulletStatus.Prepare)
                    {
                        node.partCritStatus = CritEffectBulletStatus.Over;
                    }

                    return true;
                }
            }

            if (IsSelf)
            {
                battleNode.ShowBulletIsNotEnoughTips();

                foreach (BulletNode item in _bulletNodes)
                {
                    item.PlayEffectAnimation();
                }
            }

            return false;
        }

        /// <summary>
        /// Counts the slots on Unused in the snapshot.
        /// </summary>
        public int getRemainShoot()
        {
            var remainShoot = 0;
            foreach (GObject item in _bulletNodes)
            {
                BulletNode node = item as BulletNode;
                if (node.status.selectedPage == Unused)
                {
                    remainShoot++;
                }
            }

            return remainShoot;
        }

        /// <summary>
        /// Returns the first Used slot in array order, the same one addBullets would refill first,
        /// or null when none is used.
        /// </summary>
        public BulletNode getNextFillBulletNode()
        {
            foreach (GObject item in _bulletNodes)
            {
                BulletNode node = item as BulletNode;
                if (node.status.selectedPage == Used)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the list's current children rather than the snapshot. Each unused slot is set to
        /// None, which changes no animation.
        /// </summary>
        public List<BulletNode> getUnusedBulletList()
        {
            var unusedBullets = new List<BulletNode>();

            GObject[] bulletNodes = bulletListNode.bulletList.GetChildren();

            foreach (BulletNode bullet in bulletNodes)
            {
                if (bullet.status.selectedPage == Unused)
                {
                    bullet.partCritStatus = CritEffectBulletStatus.None;
                    unusedBullets.Add(bullet);
                }
            }

            return unusedBullets;
        }

        #endregion


        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            Awake();
           
            // Awake runs first so pointObj and barObj exist before the first update. The callback
            // then runs every frame until Dispose.
            Timers.inst.AddUpdate(BattleUpdate);
        }

        private void Awake()
        {
            hadPartCritEffect = new BoolObject(false);
            initPoint();
            initBar();
        }


        public override void Dispose()
        {
            this.OnDestroy();
            base.Dispose();
        }

        private void OnDestroy()
        {
            Timers.inst.Remove(BattleUpdate);
            battleNode = null;
            _tipsLine = null;
        }

        /// <summary>
        /// Zone widths are set before prepareRoundBar centers the zones, because centering uses
        /// their actualWidth. The tip line from the last read is hidden.
        /// </summary>
        public void prepareRound(HeroData data, bool same)
        {
            prepareRoundBarView(data);
            prepareRoundBullet(data, same);
            prepareRoundPoint(data);
            prepareRoundBar();
            
            if (_tipsLine != null)
            {
                _tipsLine.visible = false;
            }
        }

        private void prepareRoundBarView(HeroData data)
        {
            // middleWidth and highWidth are fractions of the background width. Example: bg 600 and
            // middleWidth 0.3 give a 180-wide zone.
            bgMid.width = bg.actualWidth * data.middleWidth;
            bgHigh.width = bg.actualWidth * data.highWidth;
        }


        public void startRound()
        {
            startRoundPoint();
        }

        public void stopPrepareRound()
        {
            stopRoundPoint();
            stopRoundBar();
        }

        private void BattleUpdate(System.Object param = null)
        {
            float dt = UnityEngine.Time.deltaTime;
            updatePoint(dt);
            updateBar(dt);
        }

        /// <summary>
        /// Places the tip line at the pointer's x, creating it and adding it as a child on first
        /// use, and shows it for the length of its animation. Reading damageLevel plays a hit
        /// effect on every call, even with tips false.
        /// </summary>
        public int getDamageLevelByTips(bool tips = true)
        {
            if (tips)
            {
                if (_tipsLine == null)
                {
                    _tipsLine = TipsLine.CreateInstance();
                    _tipsLine.name = "tipsLine";
                    AddChild(_tipsLine);
                }

                _tipsLine.xy = new Vector2(point.x, tipsLine.y);
                _tipsLine.visible = true;
                FairyGUIAction.runShowActionByDuration(_tipsLine, _tipsLine.PlayEffectAnimation(), false);
            }

            return damageLevel;
        }
        


        /// <summary>
        /// The effect is attached to bgHigh, anchored at its bottom-left, and stretched so that
        /// scaleX equals the target width divided by the 140 base width. Example: bgHigh 70 wide
        /// gives scaleX 0.5. With isAllCritEffect it spans the whole bg.
        /// </summary>
        private void PlayMaxLevelEffect()
        {
            SkeletonAnimation skeletonAnimation;
            skeletonAnimation = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_210", 2f, null);
            bgHigh.AddChild(skeletonAnimation.graph);

            skeletonAnimation.graph.SetSize(_effectW, _effectH);
            skeletonAnimation.graph.SetPivot(0f, 0, true);
            skeletonAnimation.graph.xy = new Vector2(0, bgHigh.actualHeight);
            skeletonAnimation.graph.scaleX = ((isAllCritEffect) ? bg.actualWidth : bgHigh.actualWidth) / _effectW;
            skeletonAnimation.runRemoveActionByAnimation("ui2");
        }

        /// <summary>
        /// Base size of every effect graph; _effectW is the divisor for scaleX.
        /// </summary>
        private float _effectW = 140;
        private float _effectH = 162;

        /// <summary>
        /// The effect width is the distance from bg's x to bgHigh's left edge. It sits at the left
        /// edge when the pointer is left of bgHigh, and otherwise just past bgHigh's right edge.
        /// </summary>
        private void PlayMidLevelEffect()
        {
            float ponitX = point.x;
            float midX = bgHigh.x;

            float distance = midX - bg.x;
            SkeletonAnimation skeletonAnimation;
            skeletonAnimation = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_210", 2f, null);
            bg.AddChild(skeletonAnimation.graph);

            skeletonAnimation.graph.SetSize(_effectW, _effectH);
            skeletonAnimation.graph.SetPivot(0f, 0, true);
            skeletonAnimation.graph.scaleX = ((isAllCritEffect) ? bg.actualWidth : distance) / _effectW;

            skeletonAnimation.runRemoveActionByAnimation("ui2");
            
            if (ponitX < midX)
            {
                skeletonAnimation.graph.xy = new Vector2(0, bg.actualHeight);
            }
            else
            {
                skeletonAnimation.graph.xy = new Vector2(distance + bgHigh.actualWidth, bg.actualHeight);
            }
        }

        /// <summary>
        /// Uses the same geometry as PlayMidLevelEffect.
        /// </summary>
        private void PlayNormalLevelEffect()
        {
            float ponitX = point.x;
            float midX = bgHigh.x;

            float distance = midX - bg.x;
            SkeletonAnimation skeletonAnimation;
            skeletonAnimation = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_210", 2f, null);
            bg.AddChild(skeletonAnimation.graph);

            skeletonAnimation.graph.SetSize(_effectW, _effectH);
            skeletonAnimation.graph.SetPivot(0f, 0, true);
            skeletonAnimation.graph.scaleX = ((isAllCritEffect) ? bg.actualWidth : distance) / _effectW;

            skeletonAnimation.runRemoveActionByAnimation("ui2");
            
            if (ponitX < midX)
            {
                skeletonAnimation.graph.xy = new Vector2(0, bg.actualHeight);
            }
            else
            {
                skeletonAnimation.graph.xy = new Vector2(distance + bgHigh.actualWidth, bg.actualHeight);
            }
        }

        /// <summary>
        /// Evaluated on each read, so every read plays an effect.
        /// </summary>
        private int damageLevel => getDamageLevel();

        /// <summary>
        /// Returns 2 for all-crit or a pointer strictly inside bgHigh, 1 strictly inside bgMid,
        /// else 0. High is checked first, and edges count as outside. Example: bgMid 240–360,
        /// bgHigh 285–315; x 300 gives 2, x 250 gives 1, x 360 gives 0.
        /// </summary>
        private int getDamageLevel()
        {
            if (isAllCritEffect)
            {
                PlayMaxLevelEffect();
                return 2;
            }

            float ponitX = point.x;
            //1.check bgHigh
            float midX = bgHigh.x;
            float rightX = bgHigh.x + bgHigh.actualWidth;
            if (ponitX > midX && ponitX < rightX)
            {
                PlayMaxLevelEffect();
                return 2;
            }

            //2.check bgMid
            midX = bgMid.x;
            rightX = bgMid.x + bgMid.actualWidth;
            if (ponitX > midX && ponitX < rightX)
            {
                PlayMidLevelEffect();
                return 1;
            }

            PlayNormalLevelEffect();
            return 0;
        }

        private void initPoint()
        {
            pointObj = new SwingMoveObject();
        }

        private void prepareRoundPoint(HeroData data)
        {
            // Sets the speed so one crossing takes swingTime seconds: width 600 and swingTime 2
            // give 300 px/s. The pointer restarts at the left edge, and the sign of
            // RandomSync.WDRANDOM_MINUS1_1 picks the initial direction. Starting at -1 is clamped
            // at 0 and reversed on the first update.
            pointObj.speed = actualWidth / data.swingTime;
            point.xy = new Vector2(0, point.y);
            pointObj.rate = RandomSync.WDRANDOM_MINUS1_1 < 0 ? -1 : 1;
        }

        private void startRoundPoint()
        {
            pointObj.status = SwingMoveStatus.Move;
        }

        private void stopRoundPoint()
        {
            pointObj.status = SwingMoveStatus.Stop;
        }

        private void updatePoint(float dt)
        {
            if (pointObj.status == SwingMoveStatus.Move)
            {
                Vector2 oldPoint = point.xy;

                float distance = pointObj.speed * pointObj.rate * dt;

                float newPointX = oldPoint.x + distance;

                // Unlike the zone, the pointer subtracts no width, so it can reach actualWidth
                // itself.
                if (newPointX < 0)
                {
                    newPointX = 0;
                    pointObj.rate *= -1;
                }
                else if (newPointX > actualWidth)
                {
                    newPointX = actualWidth;
                    pointObj.rate *= -1;
                }

                point.xy = new Vector2(newPointX, oldPoint.y);
            }
        }

        /// <summary>
        /// Create a new SwingNode
        /// </summary>
        public static SwingNode CreateInstance()
        {
            return (SwingNode) UIPackage.CreateObject("Battle", "SwingNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Bound by child position with concrete casts; the package order and types must match.
            this.bg = (SwingBgNode) this.GetChildAt(0);
            this.bgMid = (SwingMidNode) this.GetChildAt(1);
            this.bgHigh = (SwingHighNode) this.GetChildAt(2);
            this.point = (GImage) this.GetChildAt(3);
            this.bulletListNode = (BulletListNode) this.GetChildAt(4);
            this.tipsLine = (GGraph) this.GetChildAt(5);
        }
    }
}

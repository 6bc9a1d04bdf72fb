/*
 * Runs the refill timer for the hero's next spent bullet and shows its progress on a fill node
 * placed over that bullet. A shot starts a refill. updateFill accumulates time as a percentage of
 * fillCooldown, and fill marks the bullet unused, plays two effects and begins the next refill. At
 * the start of a round, a refill resumes with its saved progress only when the hero's instance
 * data is the same object as before.
 */
using Spine.Unity;
using UnityEngine;

namespace Battle
{
    public class HeroFill : SkillInterval
    {
        /// <summary>
        /// Progress toward _delay; kept across rounds so a refill can resume.
        /// </summary>
        private float _currentDelay = 0f;

        private float _delay = 0f;

        /// <summary>
        /// The bullet being refilled; null means no refill is running and updateFill does nothing.
        /// </summary>
        private BulletNode _nextFillBulletNode;

        private BulletFillNode _fillNode;

        private HeroInstanceData _instanceData;

        public HeroFill() : base()
        {

        }

        public override void startWithUnit(Unit unit)
        {
            base.startWithUnit(unit);
            var hero = this.unit as Hero;
            _fillNode = hero.swingNode.bulletListNode.fillNode;
        }

        public override void update(float dt)
        {
            base.update(dt);
            if (!battleNode.inRound)
            {
                return;
            }
            updateFill(dt);
        }

        public override void stop()
        {
            base.stop();
            _nextFillBulletNode = null;
            _fillNode = null;
            _instanceData = null;
        }

        public override bool isDone()
        {
            return false;
        }

        public override void startRound(int round)
        {
            base.startRound(round);
            var hero = unit as Hero;
            if (hero.data != null)
            {
                _delay = hero.data.fillCooldown;
                var data = hero.instanceData;
                // Reference comparison: the same instance data resumes the saved progress;
                // otherwise the fill node stays hidden until the next shot.
                bool isEqual = data == _instanceData;
                _instanceData = hero.instanceData;
                if (isEqual)
                {
                    startFill(_currentDelay);
                }
                else
                {
                    _fillNode.visible = false;
                }
            }
        }

        public override void stopRound()
        {
            stopFill();
            var hero = unit as Hero;
            hero.swingNode.cleanBulletEffect();
            base.stopRound();
        }

        public override void shoot(bool byRecord, int damage, int level)
        {
            base.shoot(byRecord, damage, level);
            startFill();
        }

        private void startFill(float currentDelay = 0f)
        {
            var hero = unit as Hero;
            var bulletNode = hero.swingNode.getNextFillBulletNode();
            // With no bullet left to refill, nothing starts and the node keeps its current state.
            if (bulletNode == null)
            {
                return;
            }
            // Only a fresh refill takes the passed progress; if one is running, its progress
            // continues, so extra shots do not restart the timer.
            if (_nextFillBulletNode == null)
            {
                _currentDelay = currentDelay;
            }
            _nextFillBulletNode = bulletNode;
            _fillNode.visible = true;
            // Example: 1.5 elapsed of a 3 cooldown shows 50.
            _fillNode.value = _currentDelay / _delay * 100f;
            // Converts the bullet background's position to global space and then into the fill
            // node parent's space, so the node sits over that bullet.
            Vector2 tempV2 = _nextFillBulletNode.LocalToGlobal(_nextFillBulletNode.bg.position);
            tempV2 = _fillNode.parent.GlobalToLocal(tempV2);
            _fillNode.position = tempV2;
        }

        public override void resetFillBullet()
        {
            // Saves progress before clearing the bullet, so startFill treats the refill as fresh
            // and restores the same progress on the newly chosen bullet.
            float currentDelay = _currentDelay;
            _nextFillBulletNode = null;
            _fillNode.visible = false;
            _fillNode.value = 0;
            startFill(currentDelay);
        }

        private void updateFill(float dt)
        {
            if (_nextFillBulletNode == null)
            {
                return;
            }
            _currentDelay += dt;
            _fillNode.value = _currentDelay / _delay * 100f;
            if (_currentDelay < _delay)
            {
                return;
            }
            fill();
        }

        private void stopFill()
        {
            _nextFillBulletNode = null;
            // Also runs at stopRound, so the skill manager is told a fill completed even when a
            // round ends mid-refill.
            unit.skillManager.completeFillBullet();
        }

        private void fill()
        {
            _nextFillBulletNode.status.selectedPage = "unused";
            GameSoundManager.playSFX(CommonDefine.BulletAddedSFX, 1f);
            var hero = unit as Hero;
            var sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_225", 2f);
            hero.swingNode.bulletListNode.AddChild(sa.graph);
            sa.runRemoveActionByAnimation("ui1down");
            // Both effects are centered on the fill node by adding half its size to its position.
            var v3 = new Vector3(_fillNode.width * 0.5f, _fillNode.height * 0.5f);
            sa.graph.position = _fillNode.position + v3;
            var hero2 = unit as Hero;
            var sa2 = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_225", 2f);
            hero2.swingNode.bulletListNode.AddChild(sa2.graph);
            sa2.runRemoveActionByAnimation("ui1up");
            var v4 = new Vector3(_fillNode.width * 0.5f, _fillNode.height * 0.5f);
            sa2.graph.position = _fillNode.position + v4;
            // stopFill clears the bullet first, so startFill begins the next refill at zero
            // progress.
            stopFill();
            startFill();
        }
    }
}

/*
 * Counts the hero's currentShootCooldown down by each frame's dt while a round runs and resets it
 * to zero when the round stops; nothing here clamps it at zero. shoot is overridden empty, so
 * shots never reach the base.
 */
namespace Battle
{
    public class HeroShootCooldown : SkillInterval
    {
        public HeroShootCooldown() : base()
        {

        }

        public override void update(float dt)
        {
            base.update(dt);
            if (battleNode != null && battleNode.inRound)
            {
                var hero = unit as Hero;
                if (hero != null && hero.instanceData != null)
                {
                    hero.instanceData.currentShootCooldown -= dt;
                }
            }
        }

        public override bool isDone()
        {
            return false;
        }

        public override void shoot(bool byRecord, int damage, int level)
        {

        }

        public override void stopRound()
        {
            base.stopRound();
            var hero = unit as Hero;
            hero.instanceData.currentShootCooldown = 0;
        }
    }
}

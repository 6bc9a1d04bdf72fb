/*
 * When the hero is hit, plays a hurt effect chosen from the attacking enemy's hurt spine data for
 * its current heroSkillStatus, using the crit animation at max damage level and the normal one
 * otherwise.
 */
namespace Battle
{
    public class HeroHurtEffect : SkillInterval
    {
        public HeroHurtEffect() : base()
        {

        }

        public override bool isDone()
        {
            return false;
        }

        public override void hurtEffect(bool isMaxDamageLevel, int damage)
        {
            // 英雄是受击的
            var hero = this.unit as Hero;
            string heroSkillStatus = hero.enemyHero.getOtherInfo("heroSkillStatus").toString();
            var heroData = hero.enemyHero.data.getHurtSpineData(heroSkillStatus);
            string anime = isMaxDamageLevel ? heroData.ciritAnime : heroData.normalAnime;
             // 英雄
            hero.createHurtEffect(heroData.spineName, anime, heroData.boneName);
        }
    }
}

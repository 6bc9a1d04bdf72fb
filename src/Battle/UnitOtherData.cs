/*
 * UnitOtherData carries a hurt-animation flag that defaults to true. UnitUnderAttackObject pairs a
 * hurt type with a skeleton animation, which is the shape Skill.unitUnderAttack receives.
 */
namespace Battle
{
    public class UnitOtherData
    {
        public bool UnitHurtAnimation = true;

        public UnitOtherData()
        {
        }

        public void clear()
        {
        }
    }

    public struct UnitUnderAttackObject
    {
        public UnitHurtType type;
        public Spine.Unity.SkeletonAnimation sa;

        public UnitUnderAttackObject(UnitHurtType type, Spine.Unity.SkeletonAnimation sa)
        {
            this.type = type;
            this.sa = sa;
        }
    }
}

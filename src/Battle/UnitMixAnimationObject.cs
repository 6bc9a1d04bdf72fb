/*
 * Holds one mix animation entry. Assigning blockName also sets blockNameExist to true, even when
 * the value assigned is null, so the flag records that an assignment happened rather than that a
 * value is present.
 */
namespace Battle
{
    /// <summary>
    /// 混合动画配置信息
    /// </summary>
    public class UnitMixAnimationObject
    {
        private string _blockName;
        public Spine.Unity.SkeletonAnimation sa;
        public string animationName;
        public UnitHurtType type;
        public bool loop;
        public bool blockNameExist = false;

        public UnitMixAnimationObject()
        {
        }

        public string blockName
        {
            set
            {
                _blockName = value;
                blockNameExist = true;
            }
            get
            {
                return _blockName;
            }
        }
    }
}

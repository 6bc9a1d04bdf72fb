/*
 * Adds elapsed time to Skill. update adds each dt to _elapsed, and isDone becomes true once
 * _elapsed reaches _duration. _duration starts at 0, so unless something sets it, the skill is
 * done after its first update.
 */
using System.Collections.Generic;

// 带有间隔时间的技能
namespace Battle
{
    public class SkillInterval : Skill
    {
        protected float _duration;
        protected float _elapsed;

        public SkillInterval()
        {
        }

        public override bool isDone()
        {
            return _elapsed >= _duration;
        }

        public override void update(float dt)
        {
            _elapsed += dt;

            base.update(dt);
        }

        public virtual void resetElapsed()
        {
            _elapsed = 0;
        }

        public virtual void resetElapsed(Dictionary<string, object> parameters)
        {
            _elapsed = 0;
        }
    }
}

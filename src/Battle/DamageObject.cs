/*
 * Damage carriers that raise triggerShootDamge when an animation state completes, and the base
 * class only forwards the damage to subscribers. SingleDamageObject sends its full damage with a
 * hurt effect on every call. MutiplyTimesDamageObject splits one hit over several bullets, using a
 * fraction per bullet and giving the last bullet whatever damage is still unassigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public delegate void TriggerShootDamgeEvent(int damage, int level, bool hadHurtEffect);
    public class DamageObject : NSObject
    {
        public DamageType damageType;
        public int damage;
        public int level;

        public event TriggerShootDamgeEvent triggerShootDamge;

        public virtual void initialize(Dictionary<string, object> parameters)
        {

        }

        public virtual void stateComplete(Spine.TrackEntry trackEntry, Spine.Event e)
        {

        }

        public virtual void disposeShootDamge(int damage,int level, bool hadHurtEffect = true)
        {
            triggerShootDamge(damage, level, hadHurtEffect);
        }
    }

    public class MutiplyTimesDamageObject : DamageObject
    {
        /// <summary>
        /// Per-bullet fractions of the total damage, indexed by _bulletIndex; _currentDamage holds
        /// what is still unassigned for the last bullet.
        /// </summary>
        List<object> _bulletDamages;
        int _bulletIndex = 0;
        int _currentDamage = 0;
        bool _showOnceHurtEffect;

        public MutiplyTimesDamageObject()
        {
            
        }

        public override void initialize(Dictionary<string, object> parameters)
        {
            base.initialize(parameters);
            // Starts the remainder at the full damage, so damage must already be set when
            // initialize runs.
            _currentDamage = damage;
            _bulletIndex = 0;
            _bulletDamages = parameters.listValue("bulletDamages");
            _showOnceHurtEffect = parameters.boolValue("showOnceHurtEffect");
        }

        public override void stateComplete(Spine.TrackEntry trackEntry, Spine.Event e)
        {
            var hadHurtEffect = true;
            if (_showOnceHurtEffect)
            {
                // With showOnceHurtEffect set, only the first bullet, index 0, shows the hurt
                // effect.
                hadHurtEffect = _bulletIndex == 0;
            }
            disposeShootDamge(damage, level, hadHurtEffect);
            _bulletIndex++;
        }

        public override void disposeShootDamge(int damage, int level, bool hadHurtEffect = true)
        {
            // Example with damage 10 and bulletDamages [0.25, 0.25, 0]: bullet 0 sends ceil(2.5)=3
            // leaving 7, bullet 1 sends 3 leaving 4, and the last bullet sends the remaining 4. A
            // non-positive fraction on an earlier bullet sends the full damage and leaves the
            // remainder unchanged. A null list, or an index past its end, sends the full damage.
            var isLastBullet = null != _bulletDamages && _bulletIndex == _bulletDamages.Count - 1;
            if (null != _bulletDamages && _bulletIndex < _bulletDamages.Count)
            {
                if(isLastBullet)
                {
                    damage = _currentDamage;
                }
                else
                {
                    var percent = _bulletDamages.floatValue(_bulletIndex);
                    if (percent > 0)
                    {
                        damage = Mathf.CeilToInt(damage * percent);
                        _currentDamage = _currentDamage - damage;
                    }
                }
            }
            base.disposeShootDamge(damage, level, hadHurtEffect);
        }
    }
    public class SingleDamageObject : DamageObject
    {
        public SingleDamageObject()
        {

        }

        public override void initialize(Dictionary<string, object> parameters)
        {
        }

        public override void stateComplete(Spine.TrackEntry trackEntry, Spine.Event e)
        {
            disposeShootDamge(damage, level);
        }

        public override void disposeShootDamge(int damage, int level, bool hadHurtEffect = true)
        {
            base.disposeShootDamge(damage, level, hadHurtEffect);
        }
    }
}

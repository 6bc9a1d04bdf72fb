using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// Holds the skills of one unit and forwards every battle event to each of them, in their
    /// order and then in the order they were added. A skill is made by its class name; the unit's
    /// skill config for that name decides what it does to the skills already there: one of them
    /// listed under canPreventBy keeps it from starting, those listed under canInterrupt are
    /// interrupted and removed, and those listed under canPause are paused until it is removed.
    /// A skill triggered with needRemove is removed once done.
    /// </summary>
    public class SkillManager
    {
        public Unit unit;

        private Dictionary<string, SkillConfigObject> _skillConfigPlist;
        private List<Skill> _skills;
        private HashSet<Skill> _removeWhenDone;
        private Dictionary<Skill, List<Skill>> _pausedBy;

        public SkillManager(Dictionary<string, SkillConfigObject> skillConfigPlist)
        {
            _skillConfigPlist = skillConfigPlist ?? new Dictionary<string, SkillConfigObject>();
            _skills = new List<Skill>();
            _removeWhenDone = new HashSet<Skill>();
            _pausedBy = new Dictionary<Skill, List<Skill>>();
        }

        /// <summary>
        /// Starts the skill of class t under tag on the unit and returns it. With needReset, a
        /// skill of that class already under the tag starts its interval again instead. Returns
        /// null when a running skill prevents it or no such class exists.
        /// </summary>
        public Skill triggerSkillInterval(string t, string tag, bool needReset, Dictionary<string, object> parameters, int order, bool needRemove)
        {
            if (needReset)
            {
                Skill existing = getSkill(t, tag);
                if (existing != null)
                {
                    SkillInterval interval = existing as SkillInterval;
                    if (interval != null)
                    {
                        interval.resetElapsed(parameters);
                    }
                    return existing;
                }
            }

            SkillConfigObject config = DictionaryConvert.objectValue<string, SkillConfigObject>(_skillConfigPlist, t);
            if (config != null && config.canPreventByExist && findSkill(config.canPreventBy) != null)
            {
                return null;
            }

            Skill skill = SingletonData<DataUtils>.Instance.getObject<Skill>(t);
            if (skill == null)
            {
                return null;
            }
            skill.initialize(parameters);
            skill.tag = tag;
            skill.order = order;
            skill.skillInfo = config;

            if (config != null && config.canInterruptExist)
            {
                foreach (Skill other in _skills.ToArray())
                {
                    if (System.Array.IndexOf(config.canInterrupt, other.nameHashCode) >= 0 && other.interrupt(skill.name))
                    {
                        removeSkill(other);
                    }
                }
            }
            if (config != null && config.canPauseExist)
            {
                List<Skill> paused = new List<Skill>();
                foreach (Skill other in _skills)
                {
                    if (!other.paused && System.Array.IndexOf(config.canPause, other.nameHashCode) >= 0)
                    {
                        other.pause();
                        paused.Add(other);
                    }
                }
                if (paused.Count > 0)
                {
                    _pausedBy[skill] = paused;
                }
            }

            // Kept sorted by order; equal orders stay in the order they were added.
            int index = _skills.Count;
            while (index > 0 && _skills[index - 1].order > order)
            {
                index--;
            }
            _skills.Insert(index, skill);
            if (needRemove)
            {
                _removeWhenDone.Add(skill);
            }
            skill.startWithUnit(unit);
            return skill;
        }

        /// <summary>
        /// The first skill under the tag, or null.
        /// </summary>
        public Skill getSkillByTag(string tag)
        {
            foreach (Skill skill in _skills)
            {
                if (skill.tag == tag)
                {
                    return skill;
                }
            }
            return null;
        }

        public void removeSkillByTag(string tag)
        {
            foreach (Skill skill in _skills.ToArray())
            {
                if (skill.tag == tag)
                {
                    removeSkill(skill);
                }
            }
        }

        /// <summary>
        /// Removes the debuffs that may be removed (a debuff can hold itself with canRemove).
        /// </summary>
        public void removeAllDeBuffSkill()
        {
            foreach (Skill skill in _skills.ToArray())
            {
                if (skill.isDeBuff && skill.canRemove)
                {
                    removeSkill(skill);
                }
            }
        }

        /// <summary>
        /// Advances the skills that are not paused.
        /// </summary>
        public void update(float dt)
        {
            foreach (Skill skill in _skills.ToArray())
            {
                if (!skill.paused && !skill.stopped && _skills.Contains(skill))
                {
                    skill.update(dt);
                }
            }
        }

        /// <summary>
        /// After the update: removes the skills triggered with needRemove that are done.
        /// </summary>
        public void midUpdate(float dt)
        {
            foreach (Skill skill in _skills.ToArray())
            {
                if (_removeWhenDone.Contains(skill) && skill.isDone())
                {
                    removeSkill(skill);
                }
            }
        }

        /// <summary>
        /// Between rounds: the skills triggered with needRemove do not carry into the next round.
        /// </summary>
        public void stopPrepareRound()
        {
            foreach (Skill skill in _skills.ToArray())
            {
                if (_removeWhenDone.Contains(skill))
                {
                    removeSkill(skill);
                }
            }
        }

        /// <summary>
        /// Stops every skill; the manager is empty afterwards.
        /// </summary>
        public void stop()
        {
            foreach (Skill skill in _skills.ToArray())
            {
                skill.stop();
            }
            _skills.Clear();
            _removeWhenDone.Clear();
            _pausedBy.Clear();
        }

        public void shoot(bool byRecord, int damage, int level)
        {
            foreach (Skill skill in _skills.ToArray()) skill.shoot(byRecord, damage, level);
        }

        public void startGame()
        {
            foreach (Skill skill in _skills.ToArray()) skill.startGame();
        }

        public void prepareRound()
        {
            foreach (Skill skill in _skills.ToArray()) skill.prepareRound();
        }

        public void startRound(int round)
        {
            foreach (Skill skill in _skills.ToArray()) skill.startRound(round);
        }

        public void stopRound()
        {
            foreach (Skill skill in _skills.ToArray()) skill.stopRound();
        }

        public void aheadStopRound(int round)
        {
            foreach (Skill skill in _skills.ToArray()) skill.aheadStopRound(round);
        }

        public void writeProtocol(ProtocolObject protocolObj)
        {
            foreach (Skill skill in _skills.ToArray()) skill.writeProtocol(protocolObj);
        }

        public void writeBytes(ExtendList<HeroReplayObject> writeObjects)
        {
            foreach (Skill skill in _skills.ToArray()) skill.writeBytes(writeObjects);
        }

        public void readBytes(ExtendList<HeroReplayObject> readObjects, ReplayState state)
        {
            foreach (Skill skill in _skills.ToArray()) skill.readBytes(readObjects, state);
        }

        public void unitUnderAttack(UnitUnderAttackObject obj)
        {
            foreach (Skill skill in _skills.ToArray()) skill.unitUnderAttack(obj);
        }

        public void completeAnimation()
        {
            foreach (Skill skill in _skills.ToArray()) skill.completeAnimation();
        }

        public void stopEquipmentSkill(int propId)
        {
            foreach (Skill skill in _skills.ToArray()) skill.stopEquipmentSkill(propId);
        }

        public void statShootCount(bool byEnemy = false)
        {
            foreach (Skill skill in _skills.ToArray()) skill.statShootCount(byEnemy);
        }

        public void statDamageCount(bool byEnemy = false)
        {
            foreach (Skill skill in _skills.ToArray()) skill.statDamageCount(byEnemy);
        }

        public void hurtEffect(bool isMaxDamageLevel, int damage)
        {
            foreach (Skill skill in _skills.ToArray()) skill.hurtEffect(isMaxDamageLevel, damage);
        }

        public void enemyHurtEffect(bool isMaxDamageLevel)
        {
            foreach (Skill skill in _skills.ToArray()) skill.enemyHurtEffect(isMaxDamageLevel);
        }

        public void damageLeech(int damage)
        {
            foreach (Skill skill in _skills.ToArray()) skill.damageLeech(damage);
        }

        public void updateAIState()
        {
            foreach (Skill skill in _skills.ToArray()) skill.updateAIState();
        }

        public void completeFillBullet()
        {
            foreach (Skill skill in _skills.ToArray()) skill.completeFillBullet();
        }

        public void resetFillBullet()
        {
            foreach (Skill skill in _skills.ToArray()) skill.resetFillBullet();
        }

        public void checkPause()
        {
            foreach (Skill skill in _skills.ToArray()) skill.CheckPause();
        }

        public void RestorePause()
        {
            foreach (Skill skill in _skills.ToArray()) skill.RestorePause();
        }

        public void LastRoundRestoreSkill()
        {
            foreach (Skill skill in _skills.ToArray()) skill.LastRoundRestoreSkill();
        }

        public void SkillNormalOver(string tag)
        {
            foreach (Skill skill in _skills.ToArray()) skill.SkillNormalOver(tag);
        }

        /// <summary>
        /// Stops and removes the skill, and resumes the skills it paused.
        /// </summary>
        private void removeSkill(Skill skill)
        {
            if (!_skills.Remove(skill))
            {
                return;
            }
            _removeWhenDone.Remove(skill);
            skill.stop();
            List<Skill> paused;
            if (_pausedBy.TryGetValue(skill, out paused))
            {
                _pausedBy.Remove(skill);
                foreach (Skill other in paused)
                {
                    if (_skills.Contains(other))
                    {
                        other.resume();
                    }
                }
            }
        }

        private Skill getSkill(string name, string tag)
        {
            foreach (Skill skill in _skills)
            {
                if (skill.tag == tag && skill.GetType().Name == name)
                {
                    return skill;
                }
            }
            return null;
        }

        private Skill findSkill(int[] nameHashCodes)
        {
            foreach (Skill skill in _skills)
            {
                if (!skill.stopped && System.Array.IndexOf(nameHashCodes, skill.nameHashCode) >= 0)
                {
                    return skill;
                }
            }
            return null;
        }
    }
}

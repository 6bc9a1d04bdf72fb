/*
 * Battle rule for the new-player guide that drives guide steps through the default notification
 * center and leaves the battle itself unchanged. Each Progress transition caches whether the self
 * hero has any hero skill, and the per-frame update uses that flag to post a skill-use guide check
 * about once a second. A round that ends with the self hero dead posts the guide's battle-end
 * notification.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// 新手引导战斗规则
    /// </summary>
    public class GuideRule : Rule
    {
        public GuideRule(Dictionary<string, object> parameters) : base(parameters)
        {
        }
        #region update
        public override void progressGame()
        {
            base.progressGame();
            var self = unitMgr.selfHero;
            if (self.instanceData != null && self.instanceData.heroSkillManger != null)
            {
                _hadSkill = self.instanceData.heroSkillManger.hadSkill;
            }
        }
        public override void roundOver(bool time)
        {
            var self = unitMgr.selfHero;
            var enemy = unitMgr.enemyHero;

            if (enemy.instanceData.status == HeroStatus.Death)
            {
            }
            else if (self.instanceData.status == HeroStatus.Death)
            {
                GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideStepBattleEndNotification", null);
            }
        }
        public override void progressUpdate(float dt)
        {
            CheckUseSkillGuide(dt);
        }
        #endregion


        private float _checkGuideDelay = 0f;
        private float _checkGuideTime = 1f;
        private bool _hadSkill = false;
        /// <summary>
        /// The early returns leave any partial time in _checkGuideDelay, so the next post comes
        /// after a full second summed across frames that passed all three gates; at dt≈0.0167 that
        /// is about every 60th such frame.
        /// </summary>
        private void CheckUseSkillGuide(float dt)
        {
            if (!battleNode.inRound)
            {
                return;
            }

            if (battleNode.UseSkillGuideIsComplete)
            {
                return;
            }

            if (!_hadSkill)
            {
                return;
            }

            _checkGuideDelay += dt;
            if (_checkGuideDelay >= _checkGuideTime)
            {
                _checkGuideDelay = 0f;
                GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideCheckTriggerUseSkillNotification", null);
            }
        }
    }
}

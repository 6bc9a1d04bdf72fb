/*
 * Splits a hero skill into Prepare, Stay and Over phases. Assigning skillStatus resets the phase
 * timer and runs that phase's hook, which may set a new delay. update advances the current phase,
 * and each phase moves on once its timer reaches that delay. Prepare waits for the SkillPrepare
 * animation. Stay holds with no time limit, so the skill ends only when _normalOver is set by the
 * over-type checks or a subclass. Over ends the skill.
 */
using System.Collections.Generic;

using FairyGUI;

using UnityEngine;

using DG.Tweening;

namespace Battle
{
	public class HeroSkillInterval : HeroSkill
	{
		private float _currentSkillDelay;
		private float _skillDelay;
		protected HeroSkillStayStatus								_stayStatus;
		private HeroSkillIntervalStatus								_skillStatus;
		
		public HeroSkillInterval()
		{
		}

		protected HeroSkillIntervalStatus skillStatus
		{
			get{ return _skillStatus;}
			set
			{
				// Assigning the current phase again is ignored, so a hook never runs twice in a
				// row.
				if (_skillStatus == value)
				{
					return;
				}
				_skillStatus = value;
				// The timers reset before the hook runs, so the hook sets a fresh delay.
				_currentSkillDelay = 0;
				_skillDelay = 0;
				if (_skillStatus == HeroSkillIntervalStatus.Prepare)
				{
					playPrepareAction();
				}
				else if (_skillStatus == HeroSkillIntervalStatus.Stay)
				{
					playStayAction();
				}
				else if (_skillStatus == HeroSkillIntervalStatus.Over)
				{
					playOverAction();
				}
			}
		}
		
		/*---------------------------override-------------------------------*/
		
		public override void initialize(Dictionary<string, object> parameters)
		{
			base.initialize(parameters);
			
			// By default, entering Stay holds the skill and resumes shooting and other hero
			// skills.
			_stayStatus |= HeroSkillStayStatus.NeedStay;
			_stayStatus |= HeroSkillStayStatus.NeedResumeShoot;
			_stayStatus |= HeroSkillStayStatus.NeedResumeHeroSkill;
		}
		
		public override void startWithUnit(Unit unit)
		{
			base.startWithUnit(unit);
			skillStatus = HeroSkillIntervalStatus.Prepare;
		}
		
		public override void update(float dt)
		{
		    base.update(dt);
			
			if (_skillStatus == HeroSkillIntervalStatus.Prepare)
			{
				updatePrepare(dt);
			}
			else if (_skillStatus == HeroSkillIntervalStatus.Stay)
			{
				updateStay(dt);
			}
			else if (_skillStatus == HeroSkillIntervalStatus.Over)
			{
				updateOver(dt);
			}
		}
		
		/*---------------------------protected-------------------------------*/
		
		protected override void playPrepareAction()
		{
			base.playPrepareAction();
			// Prepare lasts as long as the value setTrack returns for the prepare track.
			_skillDelay = _targetHero.setTrack("SkillPrepare");
			if (((int)_skillState & (int)HeroSkillState.ShootBulletEffect) > 0)
			{
				// Sets the part-crit flag, then empowers the remaining effect bullets.
				_targetHero.swingNode.hadPartCritEffect.result = true;
				addBulletEffectAnimation();
			}
		}
		
		protected override void playStayAction()
		{
			base.playStayAction();
			
			// Without NeedStay the delay stays 0, so the next updateStay moves straight to Over.
			if ((_stayStatus & HeroSkillStayStatus.NeedStay) == 0)
			{
				return;
			}
			
			// With this delay, Stay does not end by its timer.
			_skillDelay = float.MaxValue;
			if (!_targetHero.instanceData.isDeath)
			{
			    _targetHero.setTrack("AttackHold", true);
			}

			// Shooting and hero skills resume on entering Stay while the skill itself keeps
			// running.
			if ((_stayStatus & HeroSkillStayStatus.NeedResumeShoot)  != 0)
			{
				resumeShoot();
			}
			
			if ((_stayStatus & HeroSkillStayStatus.NeedResumeHeroSkill)  != 0)
			{
				resumeHeroSkill();
			}
			
			if ((_stayStatus & HeroSkillStayStatus.NeedResumeHeroSkillEffect) !=0 )
			{
				// The button effect is removed here; HeroSkill.stop removes it again under its own
				// flag check.
				removeSkillEffect();
			}
		}
		
		protected override void playOverAction()
		{
			base.playOverAction();
		}
		
		protected virtual void updatePrepare(float dt)
		{
			_currentSkillDelay += dt;
			if (_currentSkillDelay >= _skillDelay)
			{
				skillStatus = HeroSkillIntervalStatus.Stay;
			}
		}
		
		protected virtual void updateStay(float dt)
		{
			_currentSkillDelay += dt;
			if (_currentSkillDelay >= _skillDelay)
			{
				skillStatus = HeroSkillIntervalStatus.Over;
			}
		}
		
		protected virtual void updateOver(float dt)
		{
			// No hook sets a delay for Over, so the delay is 0 and the skill ends on the first
			// Over update.
			_currentSkillDelay += dt;
			if (_currentSkillDelay >= _skillDelay)
			{
				_normalOver = true;
			}
			CheckNormalOver();
		}
	}
}

/*
 * Core of an active hero skill, driven by a flags word (_skillState). startWithUnit picks the
 * target hero (self or enemy), adds the configured buff, gathers unused bullets, and applies each
 * flagged state change. It then marks the skill button, hooks animation events and shows an
 * activation effect. stop undoes these steps and clears its references. update ends the skill by
 * counted shots, counted damage or duration, according to the configured over types, and reports
 * the end to the target's skill manager. A second flags word records which pauses are in effect.
 */
using System.Collections.Generic;

using FairyGUI;

using UnityEngine;

using DG.Tweening;
using Spine.Unity;
using Spine;



namespace Battle
{
    public class HeroSkill : SkillInterval
	{
		
		/// <summary>
		/// Set in initialize and nulled in stop, so code running after stop sees null here.
		/// </summary>
		protected HeroSkillBattleData _heroSkillData;
		/// <summary>
		/// Every state change applies to this hero: the caster when effectTarget is Self, otherwise
		/// its enemy.
		/// </summary>
		protected Hero _targetHero;
		/// <summary>
		/// When true, only the first _attackCount skillDamageEvent hits deal damage;
		/// _curAttackCount counts those hits.
		/// </summary>
		protected bool _checkAttack;
		protected int  _attackCount;
		protected int  _curAttackCount;
		
		/// <summary>
		/// Shots counted for the NormalAttack end condition; resetElapsed zeroes this.
		/// </summary>
		protected int					_currentShootCount;
		/// <summary>
		/// Shots counted for the DamageAttack end condition; resetElapsed does not touch this.
		/// </summary>
		protected int					_currentShootDamageCount;
		/// <summary>
		/// Grows only while Duration is one of the configured over types.
		/// </summary>
		protected float					_currentDuration;
		
		/// <summary>
		/// When false, updateOverType checks no end condition at all.
		/// </summary>
		protected bool					_updateOver;
		protected bool					_normalOver;
		protected int					_currentAttackCount;
		
		/// <summary>
		/// When true and the target is alive, stop returns the target to the looping AttackHold
		/// track.
		/// </summary>
		protected bool					_overToHold;
		
		private SkeletonAnimation _activeEffectSa;
		
		// 填充子弹
		protected List<BulletNode>		_bulletList;
		/// <summary>
		/// Number of bullets to empower, read from the effectBullectCount config key (0 if absent).
		/// </summary>
		protected int					_effectBullectCount;
		/// <summary>
		/// Shots since the last reset; getRemainEffectCount subtracts this from
		/// _effectBullectCount.
		/// </summary>
		protected int					_currentEffectShootCount;
		
		protected bool isShootDamage;  // 伤害时机，默认为hit时，有些是设为shoot时

		
		// 技能状态
		protected HeroSkillState		_skillState;
		/// <summary>
		/// Records which pauses this instance has applied, so repeated pause calls reach the hero
		/// once and a resume without a matching pause does nothing.
		/// </summary>
		private HeroSkillState			_mutilplySkillState;
		
		
		public HeroSkill()
		{
		}
		
		/// <summary>
		/// Becomes negative once more shots are counted than shootCount.
		/// </summary>
		protected int getRemainShootCount
		{
			get
			{
				return _heroSkillData.shootCount - _currentShootCount;
			}
		}
		
		
		protected int getRemainEffectCount
		{
			get
			{
				return _effectBullectCount - _currentEffectShootCount;
			}
		}
		
		
		/*---------------------------override-------------------------------*/
		
		public override void initialize(Dictionary<string, object> parameters)
		{
			base.initialize(parameters);
			
			// Throws if the heroSkillData key is missing or holds another type.
			_heroSkillData = (HeroSkillBattleData)parameters["heroSkillData"];
			
			_updateOver = true;
			
			_overToHold = true;
			
			// 记录 属性 作用的状态
			_skillState = HeroSkillState.None;
			
			_skillState |= HeroSkillState.PauseUnitHurtAnimation;
			
			// 默认添加 技能发动了 的标记
			_skillState |= HeroSkillState.SkillTakeEffectStatus;
			
			_effectBullectCount = DictionaryConvert.intValue(_heroSkillData.config, "effectBullectCount", 0);
			
		}
		
		public override void startWithUnit(Unit unit)
		{
			base.startWithUnit(unit);
			
			Hero unitHero = (Hero)this.unit;
			
			_targetHero = _heroSkillData.effectTarget == HeroType.Self ? unitHero : unitHero.enemyHero;
			// The buff is keyed by skillId so that stop can reset it.
			if (_heroSkillData.buffStatusType != null)
			{
				_targetHero.heroNode.addBuff(_heroSkillData.skillId , _heroSkillData.buffStatusType , _heroSkillData.duration);
			}
			
			// 初始化 元素子弹
			_bulletList = new List<BulletNode>();
			updateEffectBulletList();

			// State changes run first, then the button marking, the event hook and the activation
			// effect.
			startSkillState();
			
			setSkillEffect();
			
			setStateEvent();
			
			
			addActiveEffect();
			
		}
		
		public override void update(float dt)
		{
		    base.update(dt);
			updateOverType(dt);
		}
		
		public override void stopRound()
		{
			base.stopRound();
		}
		
		public override void stop()
		{
			// The undo steps below read _targetHero and _heroSkillData, so they must run before
			// both are nulled.
			if (_heroSkillData.buffStatusType != null)
			{
				_targetHero.heroNode.resetBuff(_heroSkillData.skillId);
			}
			
			// 移除状态event
			removeStateEvent();
			
			
			removeSkillEffect();
			
			stopSkillState();
			
			removeActiveEffect();
			
			// 特殊buff
			if (((int)_skillState & (int)HeroSkillState.ShootBulletEffect) > 0)
			{
				// Clearing the part-crit flag first makes removeBulletEffectAnimation set every
				// listed bullet back to Over.
				_targetHero.swingNode.hadPartCritEffect.result = false;
				removeBulletEffectAnimation();
			}
			
			if (_overToHold && !_targetHero.instanceData.isDeath)
			{
			    _targetHero.setTrack("AttackHold" , true);
			}

			// Nulled so that a late animation event returns early in stateEvent.
			_targetHero = null;
			
			_heroSkillData = null;
			
			base.stop();
		}
		
		public override void statShootCount(bool byEnemy)
		{
			base.statShootCount(byEnemy);
			
			// A shot counts only when its side matches statShootTarget: enemy shots for Enemy, own
			// shots for Self.
			if ((byEnemy && _heroSkillData.statShootTarget == HeroType.Enemy ) ||
			    (!byEnemy && _heroSkillData.statShootTarget == HeroType.Self))
			{
				
				_currentShootCount ++;
				
				_currentEffectShootCount++;
			}
		}
		
		public override void statDamageCount(bool byEnemy)
		{
			base.statDamageCount(byEnemy);
			
			if ((byEnemy && _heroSkillData.statShootTarget == HeroType.Enemy ) ||
			    (!byEnemy && _heroSkillData.statShootTarget == HeroType.Self))
			{
				++ _currentShootDamageCount;
			}
		}
		
		public override bool isDone()
		{
			return _normalOver;
		}
		
		public override void resetElapsed(Dictionary<string, object> parameters)
		{
			base.resetElapsed(parameters);
			
			// Restarts only the shot counters for NormalAttack and for empowerment; the damage
			// count and the duration keep running.
			_currentShootCount = 0;
			
			_currentEffectShootCount = 0;
		}
		
		/*---------------------------private-------------------------------*/
		
		private void updateOverType(float dt)
		{
			// Each configured over type is checked independently, and any one reaching its limit
			// ends the skill. Example: NormalAttack with shootCount 3 ends on the update after the
			// third counted shot.
			if (!_updateOver)
			{
				return;
			}
			
			if (_heroSkillData.checkOverTypeStatus(BattleSkillOverType.NormalAttack)
			    && _currentShootCount >= _heroSkillData.shootCount)
			{
				_normalOver = true;
			}

			if (_heroSkillData.checkOverTypeStatus(BattleSkillOverType.DamageAttack)
			    && _currentShootDamageCount >= _heroSkillData.shootDamageCount)
			{
				_normalOver = true;
			}

			if (_heroSkillData.checkOverTypeStatus(BattleSkillOverType.Duration))
			{
				_currentDuration += dt;
				if (_currentDuration >= _heroSkillData.duration)
				{
					_normalOver = true;
				}
			}
			
			// This runs on every update, so once _normalOver is set the manager is notified on
			// each later update until the skill stops.
			CheckNormalOver();
		}
		
		protected void CheckNormalOver()
		{
			// Skipped when stop has already cleared the target.
			if (_normalOver && _targetHero != null)
			{
				_targetHero.skillManager.SkillNormalOver(_heroSkillData.typeName);
			}
				
		}
		
		// 技能激活特效
		protected virtual void addActiveEffect()
		{
			Hero unitHero = (Hero)unit;
			// The effect is placed on the caster, not the target: under its bottom effect node at
			// its root bone, mirrored to its facing, and played once.
			_activeEffectSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph  ("eft_buff_114" , 2);
			unitHero.heroAnimeNode.effectBottomNode.AddChild(_activeEffectSa.graph);
			_activeEffectSa.graph.xy = unitHero.sa.getBonePosition(_activeEffectSa.graph , "root");
			_activeEffectSa.graph.scaleX = unitHero.scaleX;
			_activeEffectSa.setAnimationForTrack(0, "buff1", false , 0);
		}
		
		protected virtual void removeActiveEffect()
		{
			if (_activeEffectSa != null)
			{
				_activeEffectSa.graph.removeFromParent(true);
				_activeEffectSa = null;
			}
		}
		
		public override void resetFillBullet()
		{
			base.resetFillBullet();
			
			// Refills matter only for skills that empower bullets.
			if ( ((int)_skillState & (int)HeroSkillState.ShootBulletEffect) == 0)
			{
				return;
			}
			
			// Reloads the unused bullets, frees them all by setting them to Over, then empowers
			// the last remaining ones.
			updateEffectBulletList();
			foreach (BulletNode bullet in _bulletList)
			{
				bullet.partCritStatus = CritEffectBulletStatus.Over;
			}
			addBulletEffectAnimation();
		}

		public override void completeFillBullet()
		{
			base.completeFillBullet();
			
			// Same handling as resetFillBullet, run when filling completes.
			if ( ((int)_skillState & (int)HeroSkillState.ShootBulletEffect) == 0)
			{
				return;
			}
			
			updateEffectBulletList();
			foreach(BulletNode bullet in _bulletList)
			{
				bullet.partCritStatus = CritEffectBulletStatus.Over;
			}
			addBulletEffectAnimation();
		}
		
		protected virtual void addBulletEffectAnimation()
		{
			if (_bulletList == null || _bulletList.Count == 0)
			{
				return;
			}
			
			// 后面几个执行delay
			int startIndex = Mathf.Max(_bulletList.Count - getRemainEffectCount, 0);
			// If no effect bullets remain, startIndex equals the list size and no bullet is
			// empowered.
			if (startIndex >= _bulletList.Count)
			{
				return;
			}
			
			// Each later bullet starts 0.2 s after the previous one: 0, 0.2, 0.4 and so on.
			// Bullets already in Delay keep their own delay but still advance the counter.
			int delayInter = 0;
			
			for (int i = startIndex; i < _bulletList.Count; i++)
			{
				BulletNode bullet = _bulletList[i];
				if (bullet.partCritStatus == CritEffectBulletStatus.None ||
				    bullet.partCritStatus == CritEffectBulletStatus.Over)
				{
					bullet.partCritDelay = delayInter * 0.2f;
					bullet.partCritStatus = CritEffectBulletStatus.Delay;
				}
				
				delayInter++;
			}
		}
		
		private void updateEffectBulletList()
		{
			// Without a target, the previous list is kept.
			if (_targetHero != null)
			{
				_bulletList = _targetHero.swingNode.getUnusedBulletList();
			}
		}

		private void removeBulletEffectAnimation()
		{
			if (_bulletList == null)
			{
				return;
			}
			
			// Bullets are reset only when the swing node's part-crit flag is false; stop clears
			// that flag just before calling this method.
			if (!_targetHero.swingNode.hadPartCritEffect.result)
			{
				for (int i = 0; i < _bulletList.Count; ++i)
				{
					BulletNode bullet = _bulletList[i];
					bullet.partCritStatus = CritEffectBulletStatus.Over;
				}
			}
			
			_bulletList.Clear();
			_bulletList = null;
			
		}
		
		/// <summary>
		/// Phase hooks that HeroSkillInterval calls on each phase change; they are empty here.
		/// </summary>
		protected virtual void playPrepareAction()
		{
		}
		
		protected virtual void playStayAction()
		{
		}
		
		protected virtual void playOverAction()
		{
		}
		
		// 启动 技能 状态 攻速 变身 ...
		private void startSkillState()
		{
			// Each flag applies one change to the target, and stopSkillState reverts most of them.
			// ClearDeBuff and AddBullet have no revert there.
			if (((int)_skillState & (int)HeroSkillState.SkillStatus) > 0)
			{
				// Status and animation type take the hero's data name; stopSkillState sets both
				// back to normal.
				_targetHero.setOtherInfo("heroSkillStatus" , _targetHero.data.name);
			}
			
			if (((int)_skillState & (int)HeroSkillState.AnimeType) > 0)
			{
				_targetHero.setAnimeType("heroAnimationStatus" , _targetHero.data.name );
			}
			
			if (((int)_skillState & (int)HeroSkillState.ShootEffect) > 0)
			{
				_targetHero.instanceData.addOptionStatus(HeroOptionStatus.NoShootEffect);
			}
			
			if (((int)_skillState & (int)HeroSkillState.ClearDeBuff) > 0)
			{
				_targetHero.skillManager.removeAllDeBuffSkill();
			}
			
			if (((int)_skillState & (int)HeroSkillState.SkillDamageRate) > 0)
			{
				_targetHero.instanceData.addHeroSkillDamgeRate(_heroSkillData.damageRate);
			}
			
			if (((int)_skillState & (int)HeroSkillState.PauseShoot) > 0)
			{
				pauseShoot();
			}
			
			if (((int)_skillState & (int)HeroSkillState.PauseHeroSkill) > 0)
			{
				pauseHeroSkill();
			}
			
			if (((int)_skillState & (int)HeroSkillState.PauseUnitHurtAnimation) > 0)
			{
				pauseUnitHurtAnimation();
			}
			
			if (((int)_skillState & (int)HeroSkillState.IngoreHurt) > 0)
			{
				_targetHero.instanceData.addOptionStatus(HeroOptionStatus.IgnoreHurt);
			}
			
		    if (((int)_skillState & (int)HeroSkillState.IngoreHurtRate) > 0)
			{
				// missRate comes from config (0 if absent); stopSkillState removes the same value.
				_targetHero.instanceData.addMissRate(DictionaryConvert.floatValue(_heroSkillData.config , "missRate" , 0));
			}
			
			if (((int)_skillState & (int)HeroSkillState.AddBullet) > 0)
			{
				int addCount = DictionaryConvert.intValue(_heroSkillData.config , "addBulletCount" , 0);
				// After bullets are added, the manager refills and the list is reloaded so that
				// the new bullets can be empowered.
				if (addCount > 0)
				{
					_targetHero.swingNode.addBullets(addCount);
					_targetHero.skillManager.resetFillBullet();
					updateEffectBulletList();
				}
			}
		}
		
		private void stopSkillState()
		{
			if (((int)_skillState & (int)HeroSkillState.SkillStatus) > 0)
			{
				_targetHero.setOtherInfo("heroSkillStatus" , "normal");
			}
			
			if (((int)_skillState & (int)HeroSkillState.AnimeType) > 0)
			{
				_targetHero.setAnimeType("heroAnimationStatus" , "normal");
			}
			
			if (((int)_skillState & (int)HeroSkillState.ShootEffect) > 0)
			{
				_targetHero.instanceData.removeOptionStatus(HeroOptionStatus.NoShootEffect);
			}
			
			if (((int)_skillState & (int)HeroSkillState.SkillDamageRate) > 0)
			{
				_targetHero.instanceData.reduceHeroSkillDamgeRate(_heroSkillData.damageRate);
			}
			
			if (((int)_skillState & (int)HeroSkillState.PauseShoot) > 0)
			{
				resumeShoot();
			}
			
			if (((int)_skillState & (int)HeroSkillState.PauseHeroSkill) > 0)
			{
				resumeHeroSkill();
			}
			
			if (((int)_skillState & (int)HeroSkillState.PauseUnitHurtAnimation) > 0)
			{
				resumeUnitHurtAnimation();
			}
			
			if (((int)_skillState & (int)HeroSkillState.IngoreHurt) > 0)
			{
				_targetHero.instanceData.removeOptionStatus(HeroOptionStatus.IgnoreHurt);
			}
			
			if (((int)_skillState & (int)HeroSkillState.IngoreHurtRate) > 0)
			{
				_targetHero.instanceData.removeMissRate(DictionaryConvert.floatValue(_heroSkillData.config , "missRate" , 0));
			}
			
		}
		
		protected virtual void stateEvent(TrackEntry trackEntry, Spine.Event e)
		{
			// 英雄已销毁 ,战斗结束 停止后，不在执行
			// 为 skill I dispose后的的 skill 调用此事件 存在问题（skill销毁了，回调还在执行）。
			if (_targetHero == null || stopped)
			{
				return;
			}
			// The handler dispatches on the event's name string.
			string eventName = e.ToString() ;
			Common.Log("stateEvent eventName " + eventName);
			if (eventName == "skillDamageEvent")
			{
				// Shoot-timed skills deal their damage elsewhere.
				if (isShootDamage)
				{
					return;
				}
				if (_checkAttack)
				{
					// Example: with a cap of 3, the fourth and later damage events deal nothing.
					if (_curAttackCount >= _attackCount)
					{
						return;
					}
					_curAttackCount++;
				}
					
				// Example: maxDamage 200 with damageRate 1.5 deals 300.
				int damage = Mathf.RoundToInt(_targetHero.instanceData.maxDamage * _heroSkillData.damageRate);
				// 如果此技能是 致死技能
				if (((int)_skillState & (int)HeroSkillState.Beheaded) > 0)
				{
					float beheadedRate = DictionaryConvert.floatValue(_heroSkillData.config , "beheadedRate" , 0);
					// Example: with beheadedRate 0.2, an enemy at 15% health takes at least its
					// remaining health.
					if (_targetHero.enemyHero.instanceData.healthRate <= beheadedRate)
					{
						damage = Mathf.Max(_targetHero.enemyHero.instanceData.health, damage);
					}
				}
				
				_targetHero.battleNode.PlayShakeAnimation();
				_targetHero.enemyHero.hurtByEnemy(damage , damage != 0 , BattleDamageType.SkillAttackDamage , true);
			}
			else if (eventName == "skillRecoverHPEvent")
			{
				
				Dictionary<string, object> config = _heroSkillData.config;
				int recover = 0;
				// The flat recover value and the regRate share of max health add up. Example: 50
				// plus 0.1 of 1000 heals 150. A total of 0 or less heals nothing.
				if (config.ContainsKey("recover"))
				{
					recover += ObjectConvert.toInt(config["recover"], 0);
				}
				if (config.ContainsKey("regRate"))
				{
					recover += Mathf.RoundToInt(ObjectConvert.toFloat(config["regRate"] ,0) * _targetHero.instanceData.maxHealth);
				}
				
				if (recover > 0)
				{
					_targetHero.buffByRecover(recover);
				}
			}

			else if (eventName == "skillBuffEvent")
			{
				// The debuff-miss and DOT configs go to the enemy; the other configs go to the
				// target.
				_targetHero.triggerREG(_heroSkillData.regConfig);
				_targetHero.triggerCure(_heroSkillData.cureConfig);
				_targetHero.enemyHero.triggerDebuffMiss(_heroSkillData.debuffMissConfig);
				_targetHero.triggerMiss(_heroSkillData.missConfig);
				_targetHero.triggerReduceDamage(_heroSkillData.reduceDamageConfig);
				_targetHero.enemyHero.triggerDOT(_heroSkillData.dotConfig);
				_targetHero.triggerLeech(_heroSkillData.leechConfig);
			}
		}
		
		
		// 辅助函数
		// 暂停射击
		protected void pauseShoot()
		{
			if ( ((int)_mutilplySkillState & (int)HeroSkillState.PauseShoot) == 0)
			{
				_mutilplySkillState |= HeroSkillState.PauseShoot;
				_targetHero.pauseShoot();
			}
		}
		
		protected void resumeShoot()
		{
			// Resumes only if this instance paused, so calling it twice has no further effect.
			if ( ((int)_mutilplySkillState & (int)HeroSkillState.PauseShoot) > 0)
			{
				_targetHero.resumeShoot();
				_mutilplySkillState &= ~HeroSkillState.PauseShoot;
			}
		}
		
		
		// 暂停英雄技能
		protected void pauseHeroSkill()
		{
			if ( ((int)_mutilplySkillState & (int)HeroSkillState.PauseHeroSkill) == 0)
			{
				_mutilplySkillState |= HeroSkillState.PauseHeroSkill;
				_targetHero.pauseHeroSkill();
			}
		}
		
		protected void resumeHeroSkill()
		{
			if ( ((int)_mutilplySkillState & (int)HeroSkillState.PauseHeroSkill) > 0)
			{
				_targetHero.resumeHeroSkill();
				_mutilplySkillState &= ~HeroSkillState.PauseHeroSkill;
			}
		}
		
		// 暂停受击动作
		protected void pauseUnitHurtAnimation()
		{
			if ( ((int)_mutilplySkillState & (int)HeroSkillState.PauseUnitHurtAnimation) == 0)
			{
				_mutilplySkillState |= HeroSkillState.PauseUnitHurtAnimation;
				// Hurt animation is switched through a flag on otherData.
				_targetHero.otherData.UnitHurtAnimation = false;
			}
		}
		
		protected void resumeUnitHurtAnimation()
		{
			if ( ((int)_mutilplySkillState & (int)HeroSkillState.PauseUnitHurtAnimation) > 0)
			{
				_targetHero.otherData.UnitHurtAnimation = true;
				_mutilplySkillState &= ~HeroSkillState.PauseUnitHurtAnimation;
			}
		}

		
		// 设置事件
		protected void setStateEvent()
		{
			// removeStateEvent checks the same flag, so the subscription and its removal always
			// match.
			if ( ((int)_skillState & (int)HeroSkillState.SaStateEvent ) > 0)
			{
				_targetHero.sa.state.Event += stateEvent;
			}
		}
		
		protected void removeStateEvent()
		{
			if ( ((int)_skillState & (int)HeroSkillState.SaStateEvent) > 0)
			{
				_targetHero.sa.state.Event -= stateEvent;
			}
		}

		// 技能发动 动画
		protected void setSkillEffect()
		{
			if ( ((int)_skillState & (int)HeroSkillState.SkillTakeEffectStatus) > 0)
			{
				// Marks the skill data as active. The button view is updated only when the
				// target's isSelf is true.
				_heroSkillData.isEffect = true;
				
				if (_targetHero.isSelf)
				{
					battleNode.heroSkillButtonTakeEffect(_heroSkillData);
				}
			}
		}
		
		protected void removeSkillEffect()
		{
			if ( ((int)_skillState & (int)HeroSkillState.SkillTakeEffectStatus) > 0)
			{
				_heroSkillData.isEffect = false;
				
				if (_targetHero.isSelf)
				{
					battleNode.ResetHeroSkillView();
				}
			}
		}
		
		
	}
}

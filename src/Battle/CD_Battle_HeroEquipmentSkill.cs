/*
 * Builds the runtime state of heroes for a battle from parameter dictionaries.
 * HeroTeamData.preloadConfig creates one HeroInstanceData per entry in the self and enemy foreman
 * lists. Each instance reads its stats into HeroData, builds a HeroSkillManage and a
 * HeroEquipmentSkillManage, and then lets weapon and armor data replace the base maxDamage and
 * maxHealth. Each round, prepareRound resets the damage weights, the level bounds, the option
 * flags and the bonus rates. getDamage then picks a hit level and scales maxDamage by that level's
 * rate and by any active skill bonus. The two small wrapper classes hold shot-skill class names
 * and hurt-animation names read from config.
 */
using System;
using System.Collections.Generic;
using FenvoVan;
using UnityEngine;
using UnityEngine.Events;
using Battle;

namespace Battle
{
	/// <summary>
	/// Holds the skill data of the hero's weapon and armor, keyed by skill Id. Id 0 means "no
	/// skill" and is skipped by every count and random pick below.
	/// </summary>
	public class HeroEquipmentSkillManage 
	{
		public HeroEquipmentSkillManage()
		{
			_equipmentSkillConfigList = new Dictionary<int, EquipmentSkillData>();
		}
		
		//加载配置
		public void preloadConfig(Dictionary<string, object> parameters)
		{
			_parameters = parameters;

			
			// Clearing first means a second preloadConfig replaces the skills instead of merging
			// them. The weapon is inserted before the armor, so if both have the same Id the armor
			// entry wins.
			_equipmentSkillConfigList.Clear();
			//weapon
			var weaponData = DictionaryConvert.dictionaryValue(_parameters,"weapon");
			if(weaponData != null)
			{
				// The skillData entry must already hold an EquipmentSkillData object. Any other
				// value becomes null through the as-cast and that slot is skipped.
				var config = DictionaryConvert.objectValue(weaponData,  "skillData") as EquipmentSkillData;
				if(config != null)
				{
					this._equipmentSkillConfigList[config.Id] = (EquipmentSkillData) config;
				}
			}
			//armor
			var armorData = DictionaryConvert.dictionaryValue(_parameters,"armor");
			if(armorData != null)
			{
				var config = DictionaryConvert.objectValue(armorData,  "skillData") as EquipmentSkillData;
				if(config != null)
				{
					this._equipmentSkillConfigList[config.Id] = (EquipmentSkillData) config;
				}
			}
		}
		public Dictionary<string, object> GetWeaponData()
		{
			return DictionaryConvert.dictionaryValue(_parameters,"weapon");
		}
		public Dictionary<string, object> GetArmorData()
		{
			return DictionaryConvert.dictionaryValue(_parameters,"armor");
		}
		
		//使用道具技能
		public EquipmentSkillData UseEquipmentSkill(int equipmentSkillId)
		{			
			// Returns null when the id is unknown or the skill reports canUse false. Otherwise it
			// spends one use through UseCount and returns the same stored instance, so the caller
			// sees the updated counters.
			_equipmentSkillConfigList.TryGetValue(equipmentSkillId,out var skillData);
			if(skillData == null) 
				return null;
			
			if (!skillData.canUse) 
				return null;
				
			skillData.UseCount();
			return skillData;
		}
		
		public int getRemainEquipmentSkillCount
		{
			get
			{
				// Adds up currentCount over every skill except id 0. For example, weapon 2 plus
				// armor 1 gives 3.
				int tCount = 0;
				foreach(var config in _equipmentSkillConfigList)
				{	
					if(config.Key == 0)// 0无技能
						continue;
					
					tCount += config.Value.currentCount;
				}
				
				return tCount;
			}
		}
		
		//获取随机武器技能
		public int getRemainRandomEquipmentSkillType()
		{
			List<int> tList = new List<int>();
			foreach(var config in _equipmentSkillConfigList)
			{	
				if(config.Key == 0)// 0无技能
					continue;
				
				if(config.Value.currentCount > 0)
				{
					tList.Add(config.Key);
				}
			}						

			if(tList.Count == 0)
				return 0;
			
			// Every skill with charges left has an equal chance, however many charges it has. When
			// no skill has charges, the method returns 0 above.
			return tList[IntConvert.toWDRandomIndex(tList.Count)];	
		}
			
		//获取武器技能的类型 true武器技能 false装备技能
		public int getRemainEquipmentSkillType(bool isWeaponSkill)
		{
			// Returns the first matching key in dictionary enumeration order. Since preloadConfig
			// stores at most one weapon and one armor entry, there is normally at most one
			// candidate of each kind. Returns 0 when none has charges.
			foreach(var config in _equipmentSkillConfigList)
			{	
				if(config.Key == 0)// 0无技能
					continue;

				if(isWeaponSkill && config.Value.IsWeaponSkill() && config.Value.currentCount > 0)
				{
					return config.Key;
				}
				else if(!isWeaponSkill && !config.Value.IsWeaponSkill() && config.Value.currentCount > 0)
				{
					return config.Key;
				}
			}						
			
			return 0;
		}

		public void Update(float dt)
		{
			foreach (var config in _equipmentSkillConfigList)
			{
				// Only positive cooldowns are reduced, so the last tick can leave a value slightly
				// below zero, which then stays there. For example, 0.3 minus 0.5 gives -0.2.
				if(config.Value.currentCooldown > 0)
					config.Value.currentCooldown -= dt;
			}
		}
		
		private Dictionary<int,EquipmentSkillData> _equipmentSkillConfigList;
		private Dictionary<string, object> _parameters = null;
	}

	/// <summary>
	/// Class names of the skills used for a normal shot and a critical shot. When a key is missing,
	/// the SkillClass defaults are used.
	/// </summary>
	public class HeroShootSkillObject
	{
		public HeroShootSkillObject(Dictionary<string, object> parameters)
        {
            normalClass = DictionaryConvert.stringValue(parameters, "normal", SkillClass.NormalShootSkill);
            ciritClass = DictionaryConvert.stringValue(parameters, "crit", SkillClass.CiritShootSkill);
        }

        public string normalClass
		{
			get;
			private set;
		}
		public string ciritClass
		{
			get;
			private set;
		}
	}

	public class HeroHurtSpineData
	{
		public HeroHurtSpineData(Dictionary<string, object> parameters)
		{
			// Reads the normal and critical hurt animation names plus the spine animation and bone
			// names, all from one hurtEffect entry.
			this.normalAnime = DictionaryConvert.stringValue<string, object>(parameters, "normal");
            this.ciritAnime = DictionaryConvert.stringValue<string, object>(parameters, "crit");
            this.spineName = DictionaryConvert.stringValue<string, object>(parameters, "animationName");
            this.boneName = DictionaryConvert.stringValue<string, object>(parameters, "boneName");
		}

		public string normalAnime
		{
			get;
			private set;
		}
		public string ciritAnime
		{
			get;
			private set;
		}
		public string spineName
		{
			get;
			private set;
		}
		public string boneName
		{
			get;
			private set;
		}
	}

	/// <summary>
	/// The live state of one hero in a battle: base data, current and maximum health, damage
	/// levels, option flags, and the temporary rates that skills add and remove during a round.
	/// </summary>
	public class HeroInstanceData
	{
		public HeroData data;
		public HeroDamageData damageDataLow;
		public HeroDamageData damageDataMid;
		public HeroDamageData damageDataHigh;

		public int minDamageLevel;
        public int maxDamageLevel;

		public int grade;
		public int level;
		public string heroIconUrl;

		public int health;
		public int maxHealth;

		/// <summary>
		/// These rates are multipliers, and 0 means inactive. getDamage uses the hero-skill rate in
		/// preference to the equipment rate whenever the hero-skill rate is positive.
		/// </summary>
		private float equipmentSkillDamgeRate = 0;
		private float heroSkillDamgeRate = 0;

		public float currentShootCooldown = 0;

		public int maxDamage;
		
		/// <summary>
		/// A bit-flag set, combined with OR by addOptionStatus, cleared with AND-NOT by
		/// removeOptionStatus and tested by checkOptionStatus.
		/// </summary>
		private HeroOptionStatus optionStatus = HeroOptionStatus.None;
		public HeroStatus status = HeroStatus.Alive;

		public Dictionary<string, object> parameters = null;

		//随从技能
		public HeroSkillManage heroSkillManger;

		//武器或护盾
		public HeroEquipmentSkillManage equipmentSkillManage;

		//回合
		public int round;

		//缺失造成伤害概率
		private float _missRate = 0;

		//减少伤害占比。战斗结束后，自身血量扣得额外多
		private float _reduceDamageRate = 0;

		//是boss
		public bool isBoss;

		public HeroInstanceData()
		{
			
		}

		public float healthRate
		{
			get
			{
				// Fraction of health left. For example, 30 of 120 gives 0.25.
				return (float)this.health / (float)this.maxHealth;
			}
		}

		public int foremanInstanceId
		{
			get;
			private set;
		}

		public int foremanId
		{
			get;
			private set;
		}

		public BattleData battleData
		{
			get;
			private set;
		}

		public WeaponData weaponData
		{
			get;
			private set;
		}

		public ArmorData armorData
		{
			get;
			private set;
		}
		
		public bool isDeath
        {
            get
            {
                return this.status == HeroStatus.Death;
            }
        }

		//加载配置
		public void preloadConfig(Dictionary<string, object> parameters, BattleData battleData)
		{
			this.battleData = battleData;
			this.parameters = parameters;

			// The weapon and armor sections are read here for stats, and the same parameters are
			// passed to the equipment skill manager, which reads them again for skill data.
			var otherInfoData = DictionaryConvert.dictionaryValue(parameters,"foremanConfig");
			var weaponDataInfo = DictionaryConvert.dictionaryValue(parameters,"weapon");
			var armorDataInfo = DictionaryConvert.dictionaryValue(parameters,"armor");
			
			//随从ID
			foremanInstanceId = DictionaryConvert.intValue(parameters,"foremanInstanceId");
			//随从头像URL
			heroIconUrl = DictionaryConvert.stringValue(parameters,"foremanURL");
			
			grade = DictionaryConvert.intValue(parameters,"foremanGrade");
			level = DictionaryConvert.intValue(parameters,"foremanLevel");
			isBoss = DictionaryConvert.boolValue(parameters,"isBoss", false);

			//随从配置信息
			this.foremanId = DictionaryConvert.intValue(parameters,"foremanId");
			data = new HeroData(otherInfoData, this.foremanId);

			//初始化随从普通技能管理器
			var heroSkillParametes = DictionaryConvert.dictionaryValue(parameters,"heroSkills");
			heroSkillManger = new HeroSkillManage(heroSkillParametes, this.battleData);

			equipmentSkillManage = new HeroEquipmentSkillManage();
			equipmentSkillManage.preloadConfig(parameters);

			// Starts from the base stats. A weapon or armor section present below replaces them
			// with a value derived from the base, not from the other.
			this.maxDamage = this.data.damage;
			this.maxHealth = this.data.health;
			
			//武器
			if(!DictionaryConvert.isEmpty(weaponDataInfo))
			{
				weaponData = new WeaponData();
				weaponData.ReloadData(weaponDataInfo);

				this.maxDamage =  weaponData.GetDamage(this.data.damage);
			}
			//护盾
			if(!DictionaryConvert.isEmpty(armorDataInfo))
			{
				armorData = new ArmorData();
				armorData.ReloadData(armorDataInfo);

				this.maxHealth = armorData.GetHealth(this.data.health);
			}
			
			// Health always starts full after loading, using the maximum after armor is applied.
			this.health = this.maxHealth;
			// Requires at least three damageRates entries. Indices 0, 1 and 2 are taken as the
			// low, middle and high hit levels.
			this.damageDataLow = this.data.damageDatas[0];
			this.damageDataMid = this.data.damageDatas[1];
			this.damageDataHigh = this.data.damageDatas[2];
		}

		public void addOptionStatus(HeroOptionStatus option)
		{
			this.optionStatus = this.optionStatus | option;
		}

		public void removeOptionStatus(HeroOptionStatus option)
		{
			this.optionStatus = this.optionStatus & (~option);
		}

        public bool checkOptionStatus(HeroOptionStatus option)
        {
            return (this.optionStatus & option) != 0;
        }

        public void prepareRound()
		{
			// The weight getter multiplies by weightRate, so setting it back to 1 restores the
			// configured weights that skills may have scaled.
			this.damageDataLow.weightRate = 1;
            this.damageDataMid.weightRate = 1;
            this.damageDataHigh.weightRate = 1;

            // Restores the usable hit levels to the default range 1 to 3, which getDamage turns
            // into list indices 0 to 2.
            this.minDamageLevel = HeroData.MinDamageLevel;
            this.maxDamageLevel = HeroData.MaxDamageLevel;

            this.removeOptionStatus(HeroOptionStatus.PartCrit);
            this.removeOptionStatus(HeroOptionStatus.IgnoreHurt);
            this.removeOptionStatus(HeroOptionStatus.NoShootEffect);

            resetEquipmentSkillDamgeRate();
            heroSkillDamgeRate = 0;
			_missRate = 0;

			// After the individual removals, every flag is cleared, so no option status carries
			// into a new round.
			this.optionStatus = HeroOptionStatus.None;
			status = HeroStatus.Alive;
		}

		//添加命中区域伤害效果
		public int getDamage(int level)
		{
			var list = this.data.damageDatas;
			// Weighted pick of the hit level. With weights 60, 30 and 10 the total is 100. A draw
			// of 0.75 gives randomWeight 75. The first item fails because 75 is not below 60, and
			// the second passes because 60 ≤ 75 < 90, so index becomes 1, the middle level. The
			// passed-in level is ignored in this mode.
			if(this.data.damageWeight)
			{
				//计算总命中权重。
				float totalWeight = 0;
                foreach (var item in list)
                {
                    totalWeight += item.weight;
				}
				float v = FloatConvert.toWDRandom01(1);
				float randomWeight = v * totalWeight;
				float t = 0;
				float f = 0;
				int index = 0;
				
				foreach (var item in list)
				{
					f += item.weight;
					if (t <= randomWeight && randomWeight< f)
					{
						break;
					}
					index ++;
					t = f;
				}
				level = index;
			}
			// 防止数据异常  保留原来区域的DamageRate
			HeroDamageData damageData = list[UnityEngine.Mathf.Clamp(level, this.minDamageLevel - 1, this.maxDamageLevel - 1)];
				
			// damageData comes from clamping the level into minDamageLevel-1 to maxDamageLevel-1,
			// so out-of-range levels use the nearest bound. With damageRate 1.5 and maxDamage 100,
			// the base damage is 150.
			float damage = damageData.damageRate * this.maxDamage;

			// The hero-skill rate replaces the equipment rate when both are set. A rate of 2
			// doubles the damage.
			if(this.heroSkillDamgeRate > 0)
			{
				damage *= this.heroSkillDamgeRate;
				
				Common.Log("技能伤害加成 " + damage );
			}
			else if(this.equipmentSkillDamgeRate > 0)
			{
				float skillDamgeRate = this.equipmentSkillDamgeRate;
				// With PartCrit set, the equipment bonus applies only on the top hit level. Other
				// levels use a multiplier of 1.
				if(this.checkOptionStatus(HeroOptionStatus.PartCrit) && !this.isMaxDamageLevel(level))
				{
					skillDamgeRate = 1;
				}
				damage *= skillDamgeRate;

				Common.Log("道具伤害加成 " + damage );
			}
			// Unity's RoundToInt returns the even integer on an exact .5, so 2.5 becomes 2 and 3.5
			// becomes 4.
			return UnityEngine.Mathf.RoundToInt(damage);
		}

		public bool isMaxDamageLevel(int level)
		{
			var list = this.data.damageDatas;
			// The top level is the last index of the configured list, regardless of
			// maxDamageLevel.
			return level >= (list.Count - 1);
		}

		//使用随从技能
		public void useHeroSkill(int heroSkillId)
		{
			this.heroSkillManger.useHeroSkill(heroSkillId);
		}
		//使用随从技能
		public void useFirstHeroSkill()
		{
			this.heroSkillManger.useFirstHeroSkill();
		}

		//添加随从技能伤害加成
		public void addHeroSkillDamgeRate(float damgeRate)
		{
			heroSkillDamgeRate += damgeRate;
		}

		//移除随从技能伤害加成
		public void reduceHeroSkillDamgeRate(float damgeRate)
		{
			heroSkillDamgeRate -= damgeRate;
		}
		
		//修改缺失造成伤害概率
		public void addMissRate(float rate)
		{
			_missRate += rate;
		}

		//移除缺失造成伤害概率
		public void removeMissRate(float rate)
		{
			_missRate -= rate;
		}
		public bool checkMiss()
		{
			// A zero rate never misses and uses no random draw at all.
			if(FloatConvert.isZero(_missRate))
			{
				return false;
			}

			float v = FloatConvert.toWDRandom01(1);
			// The random draw is compared against the rate accumulated through addMissRate and
			// removeMissRate.
			return v <= _missRate;
		}

		//添加减少伤害占比
		public void addReduceDamageRate(float rate)
		{
			_reduceDamageRate += rate;
		}

		//消除减少伤害占比
		public void removeReduceDamageRate(float rate)
		{
			_reduceDamageRate -= rate;
		}
		public int getReduceDamage(int damage)
		{
			// A zero rate returns the damage unchanged rather than 0.
			if(this._reduceDamageRate == 0)
			{
				return damage;
			}
			
			// Rounds up. For example, a rate of 1.5 on 7 damage gives 10.5, which becomes 11.
			return UnityEngine.Mathf.CeilToInt(this._reduceDamageRate * damage);
		}

		public void setEquipmentSkillDamgeRate(float damgeRate)
		{
			equipmentSkillDamgeRate = damgeRate;
		}
		
		public void resetEquipmentSkillDamgeRate()
		{
			equipmentSkillDamgeRate = 0;
		}

	}

	public class HeroTeamData
	{
		public HeroTeamData()
		{
			selfTeamData = new ExtendList<HeroInstanceData>();
			enemyTeamData = new ExtendList<HeroInstanceData>();
		}

		public ExtendList<HeroInstanceData> selfTeamData
		{
			get;
			private set;
		}

		public ExtendList<HeroInstanceData> enemyTeamData
		{
			get;
			private set;
		}

		public BattleData battleData
		{
			get;
			private set;
		}

		public ExtendList<HeroInstanceData> GetHeroTeamData(bool isSelf)
		{
			return isSelf ? selfTeamData : enemyTeamData;
		}

		/// <summary>
		/// Only HeroStatus.Alive counts as living, and an empty list returns true.
		/// </summary>
		public bool getAllDeath(ExtendList<HeroInstanceData> list)
		{
			foreach (var item in list)
			{
				if(item.status == HeroStatus.Alive)
				{
					return false;
				}
			}
			return true;
		}
		

		public void preloadConfig(BattleData battleData)
		{
			this.battleData = battleData;

			// Both teams are cleared before filling, so calling this again does not duplicate
			// heroes.
			this.selfTeamData.Clear();
			this.enemyTeamData.Clear();

			foreach (var item in this.battleData.battleInput.SelfForemanList)
			{
				HeroInstanceData heroInstanceData = new HeroInstanceData();
				// Each foreman entry becomes a new instance in input order, and all instances
				// share the same BattleData.
				heroInstanceData.preloadConfig(ObjectConvert.toDictionary(item), battleData);
				this.selfTeamData.Add(heroInstanceData);
			}
			foreach (var item in this.battleData.battleInput.EnemyForemanList)
			{
				HeroInstanceData heroInstanceData = new HeroInstanceData();
				heroInstanceData.preloadConfig(ObjectConvert.toDictionary(item), battleData);
				this.enemyTeamData.Add(heroInstanceData);
			}
			
		}
	}
}

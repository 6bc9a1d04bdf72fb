/*
 * Drives one side's fighter in a battle. It binds to the left or right UI nodes according to its
 * config key, loads this side's hero for each round from the team data, plays Spine animation
 * tracks and chains them when they complete. Shooting, equipment skills and hero skills go into
 * the inherited skill manager, and each of these actions writes a protocol entry. A round runs
 * startGame, prepareRound, prepareDrawGun, startRound, stopPrepareRound and stopRound; update
 * ticks the hero's skill managers and a timed death and KO state machine each frame. enemyHero
 * links the two sides, so damage, leech, shot counts and win animations reach across to the
 * opponent.
 */
namespace Battle {
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Spine;
using Spine.Unity;
using DG.Tweening;

/// <summary>
/// Builds on Unit, whose sa, skillManager, ruleMgr, battleNode, battleData and _config members this
/// class uses throughout.
/// </summary>
public class Hero : Unit {
    /// <summary>
    /// Other-info config key that setAnimeType maps through data.getSpliceKey; each skeleton
    /// creation or reuse resets it to "normal".
    /// </summary>
    public const string HeroSpliceAnimationKey = "heroAnimationStatus";
    /// <summary>
    /// Other-info key that triggerShoot reads to pick the shoot skill object; prepareRound resets
    /// it to "normal" every round.
    /// </summary>
    public const string HeroSkillStatusKey = "heroSkillStatus";

    /// <summary>
    /// Reloaded from battleData in startGame and in each prepareRound; isAIEnemy, isReplayEnemy and
    /// isRealMan combine it with type.
    /// </summary>
    public HeroSmartType heroSmartType;
    public HeroType type {get; private set;}
    /// <summary>
    /// Every hero reads the same hero skill config table from the DataUtils singleton, not a
    /// per-instance dictionary.
    /// </summary>
    public override Dictionary<string, SkillConfigObject> skillConfigPlist {get {return SingletonData<DataUtils>.Instance.heroSkillConfig;}}
    /// <summary>
    /// Static config of the current hero, copied from instanceData.data in prepareRound and cleared
    /// by soloStopRound; stateComplete and setAnimeType read it.
    /// </summary>
    public HeroData data;
    /// <summary>
    /// Battle state of the hero picked for this round; null between rounds, which is why most
    /// actions check it first.
    /// </summary>
    public HeroInstanceData instanceData {get; private set;}
    
    /// <summary>
    /// Opposing hero; death checks, leech, hurt effects, shot statistics and the KO win animation
    /// all go through it, so both sides must be linked before a round.
    /// </summary>
    public Hero enemyHero;
    public bool isTrustee;
    /// <summary>
    /// 1 on the left side and -1 on the right; it mirrors the hero skeleton graph and every effect
    /// graph.
    /// </summary>
    public float scaleX;
    
    public UserInfoNode userInfoNode {get; private set;}
    public HeroNode heroNode {get; private set;}
    public SwingNode swingNode {get; private set;}
    public HeroAnimeNode heroAnimeNode {get; private set;}
    
    /// <summary>
    /// Shoot gate: pauseShoot and resumeShoot flip it, and updateUINode shows its state on the
    /// shoot button.
    /// </summary>
    private BoolObject shootObject;
    /// <summary>
    /// Equipment skill gate checked by triggerEquipmentSkill; pauseProp and resumeProp flip it.
    /// </summary>
    private BoolObject equipmentSkillObject;
    /// <summary>
    /// Hero skill gate checked by useHeroSkill; pauseHeroSkill and resumeHeroSkill flip it.
    /// </summary>
    private BoolObject heroSkillObject;
    
    /// <summary>
    /// The lose animation methods set _isPlayKof and _roundIndex; the AniStatus setter reads them
    /// when it enters Death and Ko.
    /// </summary>
    private bool _isPlayKof = false;
    private int _roundIndex = 0;
    /// <summary>
    /// _delay is how long the current AniStatus lasts; _curDelay is the time animationUpdate has
    /// added up in it, in the units of dt.
    /// </summary>
    private float _delay = 0f;
    private float _curDelay = 0f;
    private HeroAniStatus _aniStatus = HeroAniStatus.None;
    
    #region Create Parts
    /// <summary>
    /// initTrack has to run here, before any setTrack call, because the track dictionaries are
    /// created only there. All three gates start open.
    /// </summary>
    protected override void prepareCreate() {
        base.prepareCreate();
        initTrack();
        // The config's type value decides isSelf and isEnemy, and which side's winner animation
        // PlayWinAnimation plays.
        this.type = (HeroType) _config["type"];
        shootObject = new BoolObject(true);
        equipmentSkillObject = new BoolObject(true);
        heroSkillObject = new BoolObject(true);
    }
    
    /// <summary>
    /// Binds the left or right set of battleNode widgets by the config key "key"; any key other
    /// than Lowercase.Left takes the right side. The left side shows the local user's data, while
    /// the right side builds PlayerData from the "user" entry of the match data. The info node's
    /// type string pairs the side with Kof for PVE and Solo for every other mode.
    /// </summary>
    protected override void createNode() {
        base.createNode();
        string key = DictionaryConvert.stringValue(_config, "key");
        string type = string.Empty;
        if(key == Lowercase.Left) {
            userInfoNode = battleNode.leftUserInfoNode;
            heroNode = battleNode.leftHeroNode;
            swingNode = battleNode.leftSwingNode;
            heroAnimeNode = battleNode.leftHeroNode.leftAnimeNode;
            scaleX = 1f;
            BattlePlayerInfoNode leftBPI = userInfoNode.userInfo;
            leftBPI.PlayerData = DataHandler<UserDataHandler>.Instance.GameUserData;
            leftBPI.cupNode.visible = battleData.battleInput.battleModeType == BattleModeType.CupRank;
            type = battleData.battleInput.battleModeType == BattleModeType.PVE ? Lowercase.KofLeft : Lowercase.SoloLeft;
        } else {
            userInfoNode = battleNode.rightUserInfoNode;
            heroNode = battleNode.rightHeroNode;
            swingNode = battleNode.rightSwingNode;
            heroAnimeNode = battleNode.rightHeroNode.rightAnimeNode;
            scaleX = -1f;
            BattlePlayerInfoNode rightBPI = userInfoNode.userInfo;
            PlayerData rightPlayerData = new PlayerData();
            rightPlayerData.notCheckMySelf = true;
            rightPlayerData.ReloadData(DictionaryConvert.dictionaryValue<string, object>(battleData.battleInput.MatchData, "user", null) as Dictionary<string, object>);
            rightBPI.PlayerData = rightPlayerData;
            rightBPI.cupNode.visible = battleData.battleInput.battleModeType == BattleModeType.CupRank;
            if(battleData.battleInput.battleModeType == BattleModeType.PVE) {
                rightBPI.PVEStyle(battleData);
            }
            type = battleData.battleInput.battleModeType == BattleModeType.PVE ? Lowercase.KofRight : Lowercase.SoloRight;
        }
        userInfoNode.type = type;
        userInfoNode.battleData = battleData;
        userInfoNode.locationType = key;
        
        heroNode.locationType = key;
        heroNode.battleInput = this.battleData.battleInput;
        heroNode.battleNode = this.battleNode;
    }
    
    //创建骨骼
    #region createSkeleton 创建骨骼
    public void createSkeleton(bool same, bool isFirst) {
        // In PVE, a hero carried over from the previous round keeps its skeleton, resets only its
        // splice status and holds "AttackHold". A new hero gets a fresh skeleton and plays "Hold"
        // in the first round or "KofShow" in later ones. Every other mode rebuilds the skeleton
        // and plays "Hold". Assigning track uses setTrack without force, so it does nothing when
        // the track is already current.
        if(battleData.battleInput.battleModeType == BattleModeType.PVE) {
            if(same) {
                ReSetAnimeType();
                track = "AttackHold";
            } else {
                createSkeleton();
                track = isFirst ? "Hold" : "KofShow";
            }
        } else {
            createSkeleton();
            track = "Hold";
        }
    }
    
    private void ReSetAnimeType() {
        setAnimeType(HeroSpliceAnimationKey, "normal");
    }

    /// <summary>
    /// Loads the skeleton named "Foreman" plus the hero id into the anime node's graph. The graph's
    /// scale is set to -scaleX while the skeleton loads and set back to scaleX once loading
    /// finishes.
    /// </summary>
    private void createSkeleton() {
        // Unhooks any previous skeleton first, so its Complete handler does not stay subscribed
        // alongside the new one.
        deleteSkeleton();
        int id = data.id;
        GGraph graph = heroAnimeNode.saGraph;
        graph.scaleX = - scaleX;
        this.sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("Foreman" + id, 2f, graph);
        graph.scaleX = scaleX;
        // stateComplete chains finished non-looping tracks to their next track; deleteSkeleton
        // removes this subscription.
        this.sa.state.Complete += stateComplete;
        ReSetAnimeType();
    }
    
    /// <summary>
    /// Unhooks stateComplete and then drops the reference; with no skeleton it just leaves sa null.
    /// </summary>
    public void deleteSkeleton() {
        if(sa != null) {
            sa.state.Complete -= stateComplete;
        }
        sa = null;
    }
    #endregion createSkeleton
    
    #region createExtraParts 创建额外的技能
    /// <summary>
    /// Starts the hero's standing skills: HeroShootCooldown, HeroAI, HeroFill and HeroHurtEffect
    /// under Tag.Animate, WriteSkill and ReadSkill under Tag.ReplaySkill, and the hurt animation
    /// display, which is given the animation name "hurt".
    /// </summary>
    protected override void createExtraParts() {
        base.createExtraParts();
        triggerSkillInterval("HeroShootCooldown", Tag.Animate);
        triggerSkillInterval("HeroAI", Tag.Animate);
        triggerSkillInterval("HeroFill", Tag.Animate);
        triggerSkillInterval("HeroHurtEffect", Tag.Animate);
        triggerSkillInterval("WriteSkill", Tag.ReplaySkill);
        triggerSkillInterval("ReadSkill", Tag.ReplaySkill);
        Dictionary<string, object> parameters = new Dictionary<string, object>(){{"animationName", new List<object>(){"hurt"}}};
        triggerSkillInterval("HurtAnimationDisplay", Tag.HurtAnimeDisplay, param:parameters);
    }
    #endregion createExtraParts
    #endregion Create Parts
    
    #region Delete Parts
    /// <summary>
    /// Drops the side's UI node references and unhooks the skeleton before the base teardown runs.
    /// </summary>
    protected override void deleteNode() {
        this.userInfoNode = null;
        this.heroNode = null;
        this.swingNode = null;
        deleteSkeleton();
        base.deleteNode();
    }
    
    /// <summary>
    /// Clears the opponent link and the per-round hero data after the base has removed the extra
    /// parts.
    /// </summary>
    protected override void deleteExtraParts() {
        base.deleteExtraParts();
        this.enemyHero = null;
        this.data = null;
        this.instanceData = null;
    }
    #endregion Delete Parts
    
    #region UINode
    ///更新界面元素可操作性
    public void updateUINode() {
        // Only the local hero drives the shoot button: an open shoot gate restores its animation
        // and a closed gate forbids it.
        if(!isSelf || battleNode == null) {
            return;
        }
        if(shootObject.result) {
            battleNode.RecoverShootAnimation();
        } else {
            battleNode.ForbidShootAnimation();
        }
    }
    
    /// <summary>
    /// The isSelf parameter hides the property; the caller decides which side's hero skill
    /// animation plays.
    /// </summary>
    public void playUseHeroSkillAnimation(bool isSelf) {
        if(battleNode != null) {
            battleNode.playUseHeroSkillAnimation(isSelf);
        }
    }
    #endregion UINode
    
    #region Public Mehtod
    /// <summary>
    /// Advances the base unit first, then the death and KO state machine, and then both skill
    /// managers, which tick only while a hero is loaded.
    /// </summary>
    public override void update(float dt) {
        base.update(dt);
        animationUpdate(dt);
        if(this.instanceData != null) {
            this.instanceData.heroSkillManger.Update(dt);
            this.instanceData.equipmentSkillManage.Update(dt);
        }
    }
    #endregion Public Mehtod

    #region Animation
    /// <summary>
    /// Setting the status it already holds is ignored, so entry actions run once per change.
    /// Entering a state sets its length (DeathPrepare 1.5, Death 0, KoPrepare 0.8333333, Ko 0) and
    /// resets the elapsed time. Entering Death stops the round KO animation and, outside KOF,
    /// reloads both sides' info views for the stored round; entering Ko makes the enemy play its
    /// win animation.
    /// </summary>
    private HeroAniStatus AniStatus {
        get { return _aniStatus; }
        set {
            if (_aniStatus == value) {
                return;
            }
            _aniStatus = value;
            
            if (_aniStatus == HeroAniStatus.DeathPrepare) {
                _delay = 1.5f;
                _curDelay = 0f;
            } else if (_aniStatus == HeroAniStatus.Death) {
                if(_isPlayKof) {
                    this.battleNode.StopRoundKOAnimation();
                } else {
                    this.battleNode.StopRoundKOAnimation();
                    this.userInfoNode.BeforehandReloadViewBySolo(_roundIndex);
                    this.enemyHero.userInfoNode.BeforehandReloadViewBySolo(_roundIndex);
                }
                _delay = 0.0f;
                _curDelay = 0f;
            } else if (_aniStatus == HeroAniStatus.KoPrepare) {
                _delay = 0.8333333f;
                _curDelay = 0f;
            } else if (_aniStatus == HeroAniStatus.Ko) {
                if(_isPlayKof) {
                    this.enemyHero.setTrack("Win", true);
                } else {
                    this.enemyHero.PlayWinAnimation();
                }
                _delay = 0f;
                _curDelay = 0f;
            }
        }
    }
    
    /// <summary>
    /// Steps DeathPrepare, Death, KoPrepare, Ko and then None, each once its elapsed time reaches
    /// its length; a zero-length state still takes one update. Example with dt 0.5: DeathPrepare
    /// reaches 1.5 on the third update, Death passes on the fourth, KoPrepare reaches 1.0 against
    /// 0.833 on the sixth, and Ko ends on the seventh.
    /// </summary>
    private void animationUpdate(float dt) {
        if (_aniStatus == HeroAniStatus.DeathPrepare) {
            _curDelay += dt;
            if (_curDelay >= _delay) {
                AniStatus = HeroAniStatus.Death;
            }
        } else if (_aniStatus == HeroAniStatus.Death) {
            _curDelay += dt;
            if (_curDelay >= _delay) {
                AniStatus = HeroAniStatus.KoPrepare;
            }
        } else if (_aniStatus == HeroAniStatus.KoPrepare) {
            _curDelay += dt;
            if (_curDelay >= _delay) {
                AniStatus = HeroAniStatus.Ko;
            }
        } else if (_aniStatus == HeroAniStatus.Ko) {
            _curDelay += dt;
            if (_curDelay >= _delay) {
                AniStatus = HeroAniStatus.None;
            }
        }
    }
    
    /// <summary>
    /// Plays "Win" without force, then the winner animation of the side that type selects.
    /// </summary>
    public void PlayWinAnimation() {
        this.setTrack("Win");
        if(type == HeroType.Self) {
            this.heroNode.PlayLeftWinnerAnimation();
        } else {
            this.heroNode.PlayRightWinnerAnimation();
        }
        
    }
    
    /// <summary>
    /// Forces "Death" and starts the timed chain at DeathPrepare. It returns a fixed 5.633333
    /// instead of the track duration. If the status is already DeathPrepare, the setter ignores the
    /// assignment and the elapsed time is not reset.
    /// </summary>
    public float PlaySoloLoseAnimation(int roundIndex) {
        this._isPlayKof = false;
        this._roundIndex = roundIndex;
        AniStatus = HeroAniStatus.DeathPrepare;
        this.setTrack("Death", true);
        this.battleNode.HeroDeathEffectAnimation();
        return 5.633333f;
    }
    
    /// <summary>
    /// Reloads the info view for the round first. The last hero of a team plays "Death" with the
    /// death effect and the full timed chain, and returns 6. An earlier hero plays "KofDeath",
    /// clears AniStatus and returns 0.6. The duration from setTrack is overwritten in both cases.
    /// </summary>
    public float PlayKofLoseAnimation(bool isLast, int roundIndex) {
        this._isPlayKof = true;
        this._roundIndex = roundIndex;
        this.userInfoNode.BeforehandReloadViewByKof(roundIndex);
        string track = isLast ? "Death" : "KofDeath";
        float time = this.setTrack(track, true);
        if(isLast) {
            this.battleNode.HeroDeathEffectAnimation();
            AniStatus = HeroAniStatus.DeathPrepare;
            time = 6f;
        } else {
            AniStatus = HeroAniStatus.None;
            time = 0.6f;
        }
        return time;
    }

    #endregion

    #region Effect 特效相关
    /// <summary>
    /// Spawns the named effect on the top layer at the given bone of the hero skeleton and hands it
    /// the animation name through runRemoveActionByAnimation.
    /// </summary>
    public void createHurtEffect(string uiName, string animationName, string boneName) {
        SkeletonAnimation sa = getEffectTopSa(uiName, boneName);
        sa.runRemoveActionByAnimation(animationName);
    }
    
    /// <summary>
    /// Same as createHurtEffect, with a fixed gunfire effect placed at the "shoot" bone.
    /// </summary>
    public void createShootEffect() {
        string uiName = "eft_gunfire_101";
        string animationName = "gunfire1";
        SkeletonAnimation sa = getEffectTopSa(uiName, "shoot");
        sa.runRemoveActionByAnimation(animationName);
    }
    
    /// <summary>
    /// Adds the effect graph to the top layer before asking the hero skeleton for the bone position
    /// relative to that graph, then mirrors it by scaleX; a hero skeleton must exist.
    /// </summary>
    public SkeletonAnimation getEffectTopSa(string name, string boneName = "root", float scale = 2f) {
        SkeletonAnimation sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(name, scale);
        heroAnimeNode.effectTopNode.AddChild(sa.graph);
        sa.graph.xy = this.sa.getBonePosition(sa.graph, boneName);
        sa.graph.scaleX = this.scaleX;
        return sa;
    }
    
    /// <summary>
    /// Same as getEffectTopSa, but parents the effect to effectBottomNode.
    /// </summary>
    public SkeletonAnimation getEffectBottomSa(string name, string boneName = "root", float scale = 2f) {
        SkeletonAnimation sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(name, scale);
        heroAnimeNode.effectBottomNode.AddChild(sa.graph);
        sa.graph.xy = this.sa.getBonePosition(sa.graph, boneName);
        sa.graph.scaleX = this.scaleX;
        return sa;
    }
    #endregion
    
    #region Equipment Skill 装备技能
    /// <summary>
    /// Gets a remaining equipment skill id from the manager: random here, weapon with true and
    /// armor with false in the next two methods. All three then go through triggerEquipmentSkill.
    /// </summary>
    public bool triggerRandomEquipmentSkill() {
        int equipmentSkillId = this.instanceData.equipmentSkillManage.getRemainRandomEquipmentSkillType();
        return this.triggerEquipmentSkill(equipmentSkillId);
    }
    
    public bool triggerWeaponEquipmentSkill() {
        int equipmentSkillId = this.instanceData.equipmentSkillManage.getRemainEquipmentSkillType(true);
        return this.triggerEquipmentSkill(equipmentSkillId);
    }
    
    public bool triggerArmorEquipmentSkill() {
        int equipmentSkillId = this.instanceData.equipmentSkillManage.getRemainEquipmentSkillType(false);
        return this.triggerEquipmentSkill(equipmentSkillId);
    }
    
    /// <summary>
    /// Returns false when no hero is loaded, when the prop gate is closed, or when the manager
    /// gives no data for the id. UseEquipmentSkill is not reached while the gate is closed. On
    /// success it starts the skill class named in the data under Tag.EquipmentSkill, with the data
    /// as a parameter, and records the id.
    /// </summary>
    public bool triggerEquipmentSkill(int equipmentSkillId) {
        if(instanceData == null) {
            return false;
        }
        if(!this.equipmentSkillObject.result) {
            return false;
        }
        EquipmentSkillData equipmentSkillData = this.instanceData.equipmentSkillManage.UseEquipmentSkill(equipmentSkillId);
        if(equipmentSkillData == null) {
            return false;
        }
        Dictionary<string, object> parameters = new Dictionary<string, object>(){{"equipmentSkillData", equipmentSkillData}};
        this.triggerSkillInterval(equipmentSkillData.ClassName, Tag.EquipmentSkill, param:parameters);
        this.recordEquipmentSkill(equipmentSkillId);
        return true;
    }
    
    /// <summary>
    /// Removes the skills under every tag in the equipment skill config's list; stopRound calls it.
    /// </summary>
    private void cleanAllEquipmentSkills() {
        List<string> Tags = ConfigHandler<EquipmentSkillDataHandler>.Instance.EquipmentSkillTags;
        foreach(string tag in Tags) {
            this.removeSkillByTag(tag);
        }
    }
    
    /// <summary>
    /// True as soon as any equipment skill tag still has a live skill in the skill manager.
    /// </summary>
    public bool existEquipmentSkill() {
        List<string> Tags = ConfigHandler<EquipmentSkillDataHandler>.Instance.EquipmentSkillTags;
        foreach(string tag in Tags) {
            if(this.skillManager.getSkillByTag(tag) != null) {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Stops the skill in the skill manager and then writes the stop to the protocol.
    /// </summary>
    public void stopEquipmentSkill(int propId) {
        this.skillManager.stopEquipmentSkill(propId);
        this.recordStopEquipmentSkill(propId);
    }
    
    public void pauseProp() {
        this.equipmentSkillObject.result = false;
    }
    
    public void resumeProp() {
        this.equipmentSkillObject.result = true;
    }
    #endregion Equipment Skill
    
    #region Shoot 射击
    
    public int getRemainShoot {
        get {return this.swingNode.getRemainShoot();}
    }
    
    public int getRemainHealth {
        get {return this.instanceData.health;}
    }
    
    public bool isSelf {
        get {return type == HeroType.Self;}
    }
    
    public bool isEnemy {
        get {return type == HeroType.Enemy;}
    }
    
    public bool isAIEnemy {
        get {return isEnemy && heroSmartType == HeroSmartType.AI;}
    }
    
    public bool isReplayEnemy {
        get {return isEnemy && heroSmartType == HeroSmartType.Replay;}
    }
    
    /// <summary>
    /// An enemy never counts as a real player; the local hero counts only when its smart type is
    /// RealMan.
    /// </summary>
    public bool isNotRealMan {
        get {return isEnemy || heroSmartType != HeroSmartType.RealMan;}
    }
    
    public bool isRealMan {
        get {return !isNotRealMan;}
    }
    
    /// <summary>
    /// Virtual hook that getAnimateName uses for splice lookups; by default it is the hero config.
    /// </summary>
    public virtual IUnitConfigData configData {
        get {return this.data;}
    }
    
    public string getAnimateName(string track) {
        UnitAnimeObject config = this.getAnimateConfig(track);
        return this.getAnimateName(config);
    }
    
    /// <summary>
    /// Builds the Spine animation name. For a splice config the name is a format string, filled
    /// with the other-info value under the splice key or its default, and a boss hero gets a
    /// "boss_" prefix. Example: "{0}_hold" with the stored value "normal" becomes "normal_hold", or
    /// "boss_normal_hold" for a boss. A missing config gives null, and a loaded instanceData is
    /// needed.
    /// </summary>
    protected string getAnimateName(UnitAnimeObject config) {
        if(config == null) {
            return null;
        }
        string animateName = config.animateName;
        if(config.spliceAnimate) {
            UnitSpliceObject spliceObject = this.configData.getSpliceObject(config.configKey);
            string spliceKey = this.getStringFromOtherInfo(spliceObject.key, spliceObject.defaultValue);
            animateName = string.Format(animateName, spliceKey);
        }
        if(this.instanceData.isBoss) {
            animateName = string.Format("boss_{0}", animateName);
        }
        return animateName;
    }
    
    public virtual UnitAnimeObject getAnimateConfig(string track) {
        return this.data.getAnimeConfig(track);
    }
    #endregion Shoot
    
    #region Effect Method 效果方法
    /// <summary>
    /// Returns true after a warning when any object hurtByEnemy touches is missing, so the hit is
    /// dropped instead of throwing further in.
    /// </summary>
    private bool hurtByError() {
        if(instanceData == null) {
            Debug.LogWarning("hurtByEnemy this.instanceData is null");
            return true;
        }
        if(heroNode == null) {
            Debug.LogWarning("hurtByEnemy this.heroNode is null");
            return true;
        }
        if(heroNode.bloodBar == null) {
            Debug.LogWarning("hurtByEnemy this.heroNode.bloodBar is null");
            return true;
        }
        if(skillManager == null) {
            Debug.LogWarning("hurtByEnemy this.skillManager is null");
            return true;
        }
        if(enemyHero == null) {
            Debug.LogWarning("hurtByEnemy this.enemyHero is null");
            return true;
        }
        if(enemyHero.skillManager == null) {
            Debug.LogWarning("hurtByEnemy this.enemyHero.skillManager is null");
            return true;
        }
        if(this.ruleMgr == null) {
            Debug.LogWarning("hurtByEnemy this.ruleMgr is null");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Check order: a dead self or a dead enemy only ends the round. After that, a miss (unless the
    /// type is NoMiss) or IgnoreHurt shows a label and returns without ending the round. The type
    /// parameter hides the type property.
    /// </summary>
    public void hurtByEnemy(int damage, bool isMaxDamageLevel, BattleDamageType type, bool hadHurtEffect = true) {
        if(hurtByError()) {return;}
        //如果自己已经死亡了，那么回合结束，输
        if(instanceData.status == HeroStatus.Death) {
            ruleMgr.roundOver(false);
            return;
        }
        //如果对手已经死亡了，那么回合结束，赢
        if(enemyHero.instanceData.status == HeroStatus.Death) {
            ruleMgr.roundOver(false);
            return;
        }
        //检测是否miss
        if(type != BattleDamageType.NoMiss && instanceData.checkMiss()) {
            heroNode.bloodBar.PlayEffectLabelAnimation(Common.LocalizedStringForKey("MissKey", true));
            return;
        }
        if(instanceData.checkOptionStatus(HeroOptionStatus.IgnoreHurt)) {
            heroNode.bloodBar.PlayEffectLabelAnimation(Common.LocalizedStringForKey("HarmlessKey", true));
            return;
        }
        // The reduced value is the amount the enemy leeches, the amount taken from health and the
        // amount shown on the bar.
        damage = instanceData.getReduceDamage(damage);
        enemyHero.skillManager.damageLeech(damage);
        // Health is clamped at 0. Example: with 30 health and 50 damage after reduction, health
        // becomes 0, the status becomes Death and the KO sound plays.
        instanceData.health = Mathf.Max(instanceData.health - damage, 0);
        heroNode.UpdateHealth(instanceData.health, instanceData.maxHealth);
        if(instanceData.health <= 0) {//死掉了
            instanceData.status = HeroStatus.Death;
        } else {
            //受到攻击
            UnitUnderAttackObject unitUnderAttackObject = new UnitUnderAttackObject(UnitHurtType.Outer, sa);
            skillManager.unitUnderAttack(unitUnderAttackObject);
        }
        // A hit fully absorbed by the reduction shows no damage number.
        if(damage != 0) {
            heroNode.bloodBar.PlayDamgeAnimation(damage, isMaxDamageLevel, heroNode.locationType);
        }
        
        // With hadHurtEffect, both this hero's hurt effect and the enemy's reaction effect get the
        // crit flag.
        if(hadHurtEffect) {
            skillManager.hurtEffect(isMaxDamageLevel, damage);
            if(enemyHero == null) {
                Debug.LogError("hurtByEnemy this.enemyHero is null");
                return;
            }
            if(enemyHero.skillManager == null) {
                Debug.LogError("hurtByEnemy this.enemyHero.skillManager is null");
                return;
            }
            enemyHero.skillManager.enemyHurtEffect(isMaxDamageLevel);
        }
        // Death plays the KO sound; otherwise the shooting sound plays, followed one second later
        // by the reload sound on the hero node's sequence.
        if(instanceData.status == HeroStatus.Death) {
            GameSoundManager.playSFX(CommonDefine.KOSFX);
        } else {
            GameSoundManager.playSFX(CommonDefine.ShootingSFX);
            Sequence sequence = this.heroNode.CreateSequence();
            sequence.AppendInterval(1f).OnComplete(delegate() {
                GameSoundManager.playSFX(CommonDefine.BulletsLoadedSFX);
            });
        }
        
        // Every hit that gets past the miss and immunity checks ends in roundOver.
        ruleMgr.roundOver(false);
    }
    
    /// <summary>
    /// A dead or zero-health hero is not healed, and health is capped at maxHealth. Example: 80 of
    /// 100 with recover 30 gives 100, while the label still shows 30.
    /// </summary>
    public void buffByRecover(int recover) {
        if (instanceData.status == HeroStatus.Death || instanceData.health <= 0) {
            return;
        }
        instanceData.health = Mathf.Min(instanceData.maxHealth, instanceData.health + recover);
        heroNode.UpdateHealth(instanceData.health, instanceData.maxHealth);
        heroNode.bloodBar.PlayHPEffectLabelAnimation(recover);
    }
    #endregion Trigger method
    
    #region Hero Skill 英雄技能
    /// <summary>
    /// The three trigger methods pick skill data differently (a random remaining skill, a given id,
    /// or the first skill) and all pass it to useHeroSkill.
    /// </summary>
    public bool triggerRandomHeroSkill() {
        HeroSkillBattleData skillData = this.instanceData.heroSkillManger.useRemainRandomHeroSkill();
        return this.useHeroSkill(skillData);
    }
    
    public bool triggerHeroSkill(int heroSkillId) {
        HeroSkillBattleData skillData = this.instanceData.heroSkillManger.useHeroSkill(heroSkillId);
        return this.useHeroSkill(skillData);
    }
    
    public bool triggerHeroSkill() {
        HeroSkillBattleData skillData = this.instanceData.heroSkillManger.useFirstHeroSkill();
        return this.useHeroSkill(skillData);
    }
    
    /// <summary>
    /// Refuses when no hero is loaded, when either side is dead, when the gate is closed or when no
    /// data was given. Otherwise it hands the data to the manager, starts the named skill under
    /// Tag.HeroSkill with the data and the boss flag, plays the side's use animation and records
    /// the skill id.
    /// </summary>
    private bool useHeroSkill(HeroSkillBattleData skillData) {
        if(this.instanceData == null) {
            return false;
        }
        if(instanceData.status == HeroStatus.Death) {
            return false;
        }
        if(enemyHero != null && enemyHero.instanceData != null && enemyHero.instanceData.status == HeroStatus.Death) {
            return false;
        }
        if(!this.heroSkillObject.result) {
            return false;
        }
        if(skillData == null) {
            return false;
        }
        Dictionary<string, object> parameters = new Dictionary<string, object>(){{"heroSkillData", skillData}, {"isBoss", this.instanceData.isBoss}};
        this.instanceData.heroSkillManger.useHeroSkill(skillData);
        this.triggerSkillInterval(skillData.skillName, Tag.HeroSkill, false, parameters, true);
        this.playUseHeroSkillAnimation(this.isSelf);
        this.recordHeroSkill(skillData.heroSkillId);
        return true;
    }
    
    /// <summary>
    /// Display skills are removed together with hero skills, so the ones started by the trigger
    /// display methods end with them.
    /// </summary>
    private void cleanAllHeroSkills() {
        this.removeSkillByTag(Tag.HeroSkill);
        this.removeSkillByTag(Tag.Display);
    }
    
    public bool existHeroSkill() {
        return null != this.skillManager.getSkillByTag(SkillClass.HeroSkill);
    }
    
    /// <summary>
    /// Stops the skill through the skill manager and writes the stop to the protocol.
    /// </summary>
    public void stopHeroSkill(int heroSkillId) {
        this.skillManager.stopEquipmentSkill(heroSkillId);
        this.recordStopHeroSkill(heroSkillId);
    }
    
    public void pauseHeroSkill() {
        this.heroSkillObject.result = false;
    }
    
    public void resumeHeroSkill() {
        this.heroSkillObject.result = true;
    }
    #endregion Hero Skill
    
    #region Protocol 协议
    /// <summary>
    /// Each record method wraps its value in a DataUtils protocol object under a fixed code of its
    /// own and writes it through the skill manager.
    /// </summary>
    public void recordShoot(int level) {
        this.skillManager.writeProtocol(SingletonData<DataUtils>.Instance.getProtocolObject(1, level));
    }
    
    public void recordEquipmentSkill(int equipmentSkillId) {
        this.skillManager.writeProtocol(SingletonData<DataUtils>.Instance.getProtocolObject(2, equipmentSkillId));
    }
    
    public void recordStopEquipmentSkill(int equipmentSkillId) {
        this.skillManager.writeProtocol(SingletonData<DataUtils>.Instance.getProtocolObject(3, equipmentSkillId));
    }
    
    public void recordHeroSkill(int heroSkillId) {
        this.skillManager.writeProtocol(SingletonData<DataUtils>.Instance.getProtocolObject(4, heroSkillId));
    }
    
    public void recordStopHeroSkill(int heroSkillId) {
        this.skillManager.writeProtocol(SingletonData<DataUtils>.Instance.getProtocolObject(5, heroSkillId));
    }
    #endregion Protocol
    
    #region Lifecycle
    /// <summary>
    /// Sets the smart type, passes this side's team data to the info node and starts the skill
    /// manager.
    /// </summary>
    public void startGame(bool cleanup = false) {
        this.heroSmartType = this.battleData.getPrepareRoundType(this.isSelf);
        var instancesData = this.battleData.heroTeamData.GetHeroTeamData(this.isSelf);
        this.userInfoNode.startGame(instancesData);
        this.skillManager.startGame();
    }
    
    public void aheadStopRound(int round) {
        this.skillManager.aheadStopRound(round);
    }

    /// <summary>
    /// Takes this side's 1-based hero index and clamps it into the team. Example: 0 or 1 picks the
    /// first hero, and 5 in a team of 3 picks the third. _same then decides whether the skeleton is
    /// reused, whether the local side re-registers its skill buttons, and whether the bar is
    /// refilled.
    /// </summary>
    public void prepareRound(int round, int selfHeroIndex, int enemyHeroIndex) {
        this.heroSmartType = this.battleData.getPrepareRoundType(this.isSelf);
        var instancesData = this.battleData.heroTeamData.GetHeroTeamData(this.isSelf);
        int heroIndex = this.isSelf ? selfHeroIndex : enemyHeroIndex;
        heroIndex = Mathf.Clamp(heroIndex - 1, 0, instancesData.Count - 1);
        HeroInstanceData newInstanceData = instancesData[heroIndex];
        // Reference comparison with the previous round's instance, made before instanceData is
        // replaced.
        this._same = this.instanceData == newInstanceData;
        this.instanceData = newInstanceData;
        this.data = this.instanceData.data;
        
        // round == 1 decides between "Hold" and "KofShow" for a new PVE hero.
        this.createSkeleton(this._same, round == 1);
        this.heroNode.ReloadNodeView(this.instanceData);
        if(!this._same && this.isSelf) {
            this.battleNode.registerEquipmentSkillButtonEvent(this.instanceData.equipmentSkillManage);
            this.battleNode.reloadHeroSkillButton(this.instanceData);
        }
        // Instance and skill manager prepare only after the hero data and skeleton are in place.
        this.instanceData.prepareRound();
        this.skillManager.prepareRound();
        if(!this._same) {
            // Only a new hero shows full health; a kept hero's bar keeps its last value.
            this.heroNode.UpdateHealth(this.instanceData.maxHealth, this.instanceData.maxHealth);
        }
        int userIndex = this.isSelf ? selfHeroIndex : enemyHeroIndex;
        this.userInfoNode.prepareRound(userIndex);
        this.swingNode.prepareRound(this.data, this._same);
        this.swingNode.IsSelf = this.isSelf;
        this.heroNode.bloodBar.prepareRound();
        // Resets the skill status, so triggerShoot starts from the "normal" shoot skill object.
        this.setOtherInfo(HeroSkillStatusKey, "normal");
    }
    
    private bool _same = false;
    /// <summary>
    /// Only a new hero resets its splice status and plays "PrepareAttack", returning that duration;
    /// a kept hero returns 0.
    /// </summary>
    public float prepareDrawGun() {
        if(!this._same) {
            setAnimeType(HeroSpliceAnimationKey, "normal");
            return setTrack("PrepareAttack");
        }
        return 0;
    }
    
    /// <summary>
    /// Starts the round in the skill manager, restores its paused state, and then starts the swing
    /// node.
    /// </summary>
    public void startRound(int round) {
        this.skillManager.startRound(round);
        this.skillManager.RestorePause();
        this.swingNode.startRound();
    }
    
    /// <summary>
    /// Outside PVE the hero is always dropped at round end. In PVE it is dropped only when it is
    /// dead or its data is missing, so a survivor keeps its skeleton for the next round's same-hero
    /// path.
    /// </summary>
    private bool checkDeleteSkeleton() {
        if(this.battleData == null) {
            return true;
        }
        if(this.battleData.battleInput.battleModeType == BattleModeType.PVE) {
            if(data == null || instanceData == null) {
                return true;
            }
            return instanceData.isDeath;
        }
        return true;
    }

    /// <summary>
    /// Skills and buffs are cleared every round; the hero data and skeleton are released only when
    /// checkDeleteSkeleton allows.
    /// </summary>
    public void stopRound() {
        this.skillManager.stopRound();
        this.cleanAllEquipmentSkills();
        this.cleanAllHeroSkills();
        this.heroNode.resetAllBuff();
        if(checkDeleteSkeleton()) {
            soloStopRound();
        }
    }
    
    private void soloStopRound() {
        data = null;
        instanceData = null;
        deleteSkeleton();
    }
    
    /// <summary>
    /// A round that is not the last lets the skill manager check its pause state; the last round
    /// restores skills instead. Hero skills are cleared after the swing node and skill manager
    /// finish the prepare phase.
    /// </summary>
    public void stopPrepareRound() {
        var isLast = this.battleData.roundData.IsLastRound();
        if (!isLast) {
            this.skillManager.checkPause();
        } else {
            this.skillManager.LastRoundRestoreSkill();
        }
        this.swingNode.stopPrepareRound();
        this.skillManager.stopPrepareRound();
        this.cleanAllHeroSkills();
    }

    /// <summary>
    /// Needs a skeleton. With operate set, showing the hero opens the shoot and prop gates and
    /// hiding it closes them.
    /// </summary>
    public void setVisible(bool visible, bool operate = false) {
        sa.graph.visible = visible;
        if(!operate) return;
        if(visible) {
            this.resumeShoot();
            this.resumeProp();
        } else {
            this.pauseShoot();
            this.pauseProp();
        }
    }
    
    /// <summary>
    /// The skill manager's AI state is refreshed right after the type changes, so the AI skill sees
    /// the new value.
    /// </summary>
    public void setHeroSmartType(HeroSmartType type) {
        this.heroSmartType = type;
        this.skillManager.updateAIState();
    }
    
    /// <summary>
    /// Writes animeType under the other-info key that the hero config maps otherConfigKey to. A
    /// null type or an unmapped key leaves things unchanged, and data must be loaded.
    /// </summary>
    public void setAnimeType(string otherConfigKey, string animeType) {
        if(animeType == null) {
            return;
        }
        string key = data.getSpliceKey(otherConfigKey);
        if(key == null) {
            return;
        }
        setOtherInfo(key, animeType);
    }
    #endregion Lifecycle
    
    #region Shoot 射击
    /// <summary>
    /// Requires a loaded hero, both sides alive, an open gate, a cooldown at or below 0 and a swing
    /// node that allows a shot. The cooldown restarts from the config before damage is computed.
    /// </summary>
    public void shoot(bool byRecord = false, int level = 1) {
        if(this.instanceData == null) {
            return;
        }
        if(instanceData.status == HeroStatus.Death) {
            return;
        }
        if(enemyHero != null && enemyHero.instanceData != null && enemyHero.instanceData.status == HeroStatus.Death) {
            return;
        }
        if(!this.shootObject.result) {
            return;
        }
        if(this.instanceData.currentShootCooldown > 0) {
            return;
        }
        if(!this.swingNode.checkCanShoot()) {
            return;
        }
        instanceData.currentShootCooldown = this.data.shootCooldown;
        // A live shot ignores the level argument and takes its level from the swing node's tips; a
        // recorded shot keeps the level it was given.
        if(!byRecord) {
            level = this.swingNode.getDamageLevelByTips(true);
        }
        int damage = instanceData.getDamage(level);
        this.triggerShoot(byRecord, damage, level);
    }
    
    /// <summary>
    /// Picks the crit or normal class from the shoot skill object for the current skill status and
    /// passes it damage, level and the crit flag. It then counts the shot on both sides and records
    /// the level; only the local hero plays the on-screen damage animation. It performs none of
    /// shoot's guards.
    /// </summary>
    public void triggerShoot(bool byRecord, int damage, int level) {
        bool isCrit = instanceData.isMaxDamageLevel(level);
        string status = ObjectConvert.toString(this.getOtherInfo(HeroSkillStatusKey));
        HeroShootSkillObject shootObject = this.data.getShootSkillObject(status);
        string skillClass = isCrit ? shootObject.ciritClass : shootObject.normalClass;
        Dictionary<string, object> parameters = new Dictionary<string, object>(){{"damage", damage}, {"level", level}, {"isCrit", isCrit}};
        this.triggerSkillInterval(skillClass, Tag.ShootSkill, false, parameters, true);
        this.skillManager.shoot(byRecord, damage, level);
        this.skillManager.statShootCount();
        this.enemyHero.skillManager.statShootCount(true);
        if(type == HeroType.Self) {
            this.battleNode.ShootDamgeAnimation(isCrit);
        }
        this.recordShoot(level);
    }
    
    /// <summary>
    /// Closing or opening the shoot gate also refreshes the shoot button right away.
    /// </summary>
    public void pauseShoot() {
        this.shootObject.result = false;
        this.updateUINode();
    }
    
    public void resumeShoot() {
        this.shootObject.result = true;
        this.updateUINode();
    }
    #endregion Shoot
    
    #region New Skill Method
    /// <summary>
    /// Each display trigger ignores a null dictionary and starts its display skill under
    /// Tag.Display, which cleanAllHeroSkills later removes.
    /// </summary>
    public void triggerDOT(Dictionary<string, object> paramaters) {
        if(paramaters == null) {
            return;
        }
        this.triggerSkillInterval("DOTDisplay", Tag.Display, false, paramaters);
    }
    
    public void triggerREG(Dictionary<string, object> paramaters) {
        if(paramaters == null) {
            return;
        }
        this.triggerSkillInterval("REGDisplay", Tag.Display, false, paramaters);
    }
    
    public void triggerCure(Dictionary<string, object> paramaters) {
        if(paramaters == null) {
            return;
        }
        this.triggerSkillInterval("CureDisplay", Tag.Display, false, paramaters);
    }

    public void triggerMiss(Dictionary<string, object> paramaters) {
        if(paramaters == null) {
            return;
        }
        this.triggerSkillInterval("MissDisplay", Tag.Display, false, paramaters);
    }
    
    public void triggerDebuffMiss(Dictionary<string, object> paramaters) {
        if(paramaters == null) {
            return;
        }
        this.triggerSkillInterval("DeBuffMissDisplay", Tag.Display, false, paramaters);
    }
    
    public void triggerReduceDamage(Dictionary<string, object> paramaters) {
        if(paramaters == null) {
            return;
        }
        this.triggerSkillInterval("ReduceDamageDisplay", Tag.Display, false, paramaters);
    }
    
    public void triggerLeech(Dictionary<string, object> paramaters) {
        if(paramaters == null) {
            return;
        }
        this.triggerSkillInterval("LeechDisplay", Tag.Display, false, paramaters);
    }
    
    /// <summary>
    /// Unlike the other display triggers, this one passes a null dictionary through.
    /// </summary>
    public void triggerLeechEffect(Dictionary<string, object> paramaters = null) {
        this.triggerSkillInterval("LeechEffectDisplay", Tag.Display, false, paramaters);
    }
    #endregion
    
    #region Animation
    /// <summary>
    /// _trackDelayInfo keeps the last duration per track, _trackNames maps Spine animation names
    /// back to track names for stateComplete, and _animes keeps the config per track.
    /// </summary>
    protected Dictionary<string, float> _trackDelayInfo;
    protected Dictionary<string, string> _trackNames;
    protected Dictionary<string, UnitAnimeObject> _animes;
    protected string _track;
    /// <summary>
    /// Assigning uses setTrack without force, so assigning the current track does nothing.
    /// </summary>
    public string track {
        get {return _track;}
        set {setTrack(value);}
    }
    
    private void initTrack() {
        _trackDelayInfo = new Dictionary<string, float>();
        _trackNames = new Dictionary<string, string>();
        _animes = new Dictionary<string, UnitAnimeObject>();
    }
    
    public float setTrack(string track) {
        return setTrack(track, false);
    }
    
    public float setTrack(string track, bool force) {
        return setTrack(track, force, true);
    }
    
    /// <summary>
    /// Returns 0 when there is no skeleton, when the track is already current and force is not set,
    /// or when the track has no config. It also returns 0 when the current track is in the new
    /// config's preventBy list and prevent checks are on, or when the config has no animation name,
    /// in which case the skin is reset to "default". Otherwise it plays the animation on track 0
    /// with the config's loop flag and time scale, and returns its duration.
    /// </summary>
    public virtual float setTrack(string track, bool force, bool needCheckPrevent) {
        if(this.sa == null) {return 0f;}
        if(!force && StringConvert.equals(_track, track)) {
            return 0f;
        }
        UnitAnimeObject config = getAnimateConfig(track);
        if(config == null) {
            return 0f;
        }
        if(_track != null) {
            //prevent then return
            if(needCheckPrevent && config.preventByExist && !IntConvert.isNotFound(config.preventBy.IndexOf(_track))) {
                return 0f;
            }
            //save then change
            _track = null;
        }
        _track = track;
        // The config is stored before playing, because stateComplete looks it up by track name.
        this._animes[_track] = config;
        if(!config.animateNameExist) {
            sa.skeleton.SetSkin("default");
            return 0f;
        }
        string animateName = getAnimateName(config);
        int trackIndex = 0;
        bool loop = config.loop;
        float ts = config.timeScale;
        TrackEntry entry = this.setTrack(trackIndex, animateName, loop, ts, _track);
        if(entry == null) {
            return 0f;
        }
        this._trackDelayInfo[_track] = entry.Animation.Duration;
        return entry.Animation.Duration;
    }
    
    /// <summary>
    /// Plays the first listed track whose animation name resolves to neither null nor
    /// Lowercase.None, and returns 0 when none does.
    /// </summary>
    public float setTrackFromTracks(string[] tracks, bool force = false) {
        foreach(string otherTrack in tracks) {
            string animateName = getAnimateName(otherTrack);
            if(animateName == null || StringConvert.equals(animateName, Lowercase.None)) {
                continue;
            }
            return setTrack(otherTrack, force);
        }
        return 0;
    }
    
    public virtual TrackEntry setTrack (int trackIndex, string animateName, bool loop, float ts, string trackName = null) {
        return setTrack(sa, trackIndex, animateName, loop, ts, trackName);
    }
    
    /// <summary>
    /// Records the reverse name mapping before playing, then sets the time scale on the whole
    /// SkeletonAnimation, which affects all of its tracks.
    /// </summary>
    public TrackEntry setTrack (SkeletonAnimation sa, int trackIndex, string animateName, bool loop, float ts, string trackName = null) {
        if(trackName != null) {
            this._trackNames[animateName] = trackName;
        }
        TrackEntry entry = sa.setAnimationForTrack(trackIndex, animateName, loop, 0f);
        sa.timeScale = ts;
        return entry;
    }
    
    public virtual TrackEntry setTrack (int trackIndex, string animateName, bool loop, float ts, float time, string trackName = null) {
        return setTrack(sa, trackIndex, animateName, loop, ts, time, trackName);
    }
    
    /// <summary>
    /// Same as the overload above, but starts the animation at the given time.
    /// </summary>
    public virtual TrackEntry setTrack (SkeletonAnimation sa, int trackIndex, string animateName, bool loop, float ts, float time, string trackName = null) {
        if(trackName != null) {
            this._trackNames[animateName] = trackName;
        }
        TrackEntry entry = sa.setAnimationForTrack(trackIndex, animateName, loop, time);
        sa.timeScale = ts;
        return entry;
    }
    
    public string getAnimateTrack(string animateName) {
        return DictionaryConvert.objectValue(this._trackNames, animateName);
    }
    
    /// <summary>
    /// Runs on every Spine completion and does nothing after the hero data is cleared or for an
    /// animation with no recorded track name. A non-looping track with next entries moves to the
    /// first one whose name is not Lowercase.None, without prevent checks, and every handled
    /// completion then notifies the skill manager.
    /// </summary>
    protected virtual void stateComplete (TrackEntry trackEntry) {
        if(data == null) {
            return;
        }
        string track = this.getAnimateTrack(trackEntry.Animation.Name);
        if(track == null) {
            return;
        }
        UnitAnimeObject config = _animes[track];
        if(!config.loop && config.nextExist) {
            string nextTrack = null;
            foreach(string next in config.next) {
                string animateName = getAnimateName(next);
                if(!StringConvert.equals(animateName, Lowercase.None)) {
                    nextTrack = next;
                    break;
                }
            }
            if(nextTrack != null) {
                this.setTrack(nextTrack, false, false);
            }
        }
        this.skillManager.completeAnimation();
    }
    #endregion Animation

}
}

/*
 * Base battle unit. getUnit builds an instance by class name through DataUtils, attaches the
 * battle node, and runs createNow. createNow calls Awake and then the creation hooks in a fixed
 * order, and deleteNow tears the unit down through the matching delete hooks. The service
 * accessors all read through battleNode, so they work only between creation and the moment
 * deleteNow clears it. A string-keyed dictionary stores extra per-unit values.
 */
using System.Collections.Generic;
using FenvoVan;
using UnityEngine;
using UnityEngine.Events;
using Spine;

using Spine.Unity;
using Battle;
using GameLib.NotificationCenter;

namespace Battle
{
    public class Unit : NSObject
    {
        protected Dictionary<string, object> _config;

        public SkeletonAnimation sa;

        private Dictionary<string, object> _otherInfo;
        public UnitOtherData otherData;

        public BattleNode battleNode;

        public Unit()
        {
            
        }
        #region properties
        
        public SkillManager skillManager
        {
            get; private set;
        }
        public virtual Dictionary<string, SkillConfigObject> skillConfigPlist
        {
            get
            {
                return SingletonData<DataUtils>.Instance.unitSkillConfig;
            }
        }
        #endregion
        #region public

        public static Unit getUnit(BattleNode battleNode, string className, Dictionary<string, object> userInfo)
        {
            // battleNode is set before createNow so that the creation hooks can already reach the
            // notice center, the rule manager and the other services.
            var output = SingletonData<DataUtils>.Instance.getObject<Unit>(className);
            output.battleNode = battleNode;
            output.createNow(userInfo);
            return output;
        }
        #endregion
        #region protected

        protected virtual void Awake()
        {
            // skillConfigPlist is virtual, so a subclass override must already return its config
            // when Awake runs.
            skillManager = new SkillManager(skillConfigPlist); 
            skillManager.unit = this;
            _otherInfo = new Dictionary<string, object>();
            otherData = new UnitOtherData();
        }
        public virtual void createNow(Dictionary<string, object> parameters)
        {
            // Awake is called here explicitly. Calling createNow again replaces the skill manager
            // and both info stores.
            Awake();
            _config = parameters;
            prepareCreate();
            createNode();
            createBody();
            createExtraParts();
        }

        protected virtual void prepareCreate()
        {

        }
        protected virtual void createNode()
        {
        }
        protected virtual void createBody()
        {
        }
        protected virtual void createExtraParts()
        {

        }
        protected virtual void createSkeletonNode()
        {

        }
        public virtual void update(float dt)
        {
            // Both skill-manager passes run every frame, with update before midUpdate.
            skillManager.update(dt);
            skillManager.midUpdate(dt);
        }

        protected virtual void deleteExtraParts()
        {
            skillManager.stop();
            _otherInfo.Clear();
            otherData.clear();
        }
        protected virtual void deleteBody()
        {

        }
        protected virtual void deleteNode()
        {

        }
        public virtual void deleteNow()
        {
            // Skills are stopped and the info stores cleared before the body and node are removed.
            // battleNode is cleared before OnDestroy, so overrides of OnDestroy cannot use the
            // service accessors.
            deleteExtraParts();
            deleteBody();
            deleteNode();
            battleNode = null;
            OnDestroy();
        }

        protected virtual void OnDestroy()
        {

        }
        #endregion
        #region functional
        public NotificationCenter noticeCenter
        {
            get
            {
                return battleNode.noticeCenter;
            }
        }

        public RuleManager ruleMgr
        {
            get
            {
                return battleNode.ruleMgr;
            }
        }

        public BattleData battleData
        {
            get
            {
                return battleNode.battleData;
            }
        }

        public UnitManager unitMgr
        {
            get
            {
                return battleNode.unitMgr;
            }
        }

        public void setOtherInfo(string key, object value)
        {
            _otherInfo[key] = value;
        }
        public object getOtherInfo(string key)
        {
            return DictionaryConvert.objectValue<string, object>(_otherInfo,key);
        }
        public int getIntFromOtherInfo(string key)
        {
            return DictionaryConvert.intValue<string, object>(_otherInfo, key);
        }
        public float getFloatFromOtherInfo(string key)
        {
            return DictionaryConvert.floatValue<string, object>(_otherInfo, key);
        }
        public bool getBoolFromOtherInfo(string key)
        {
            return DictionaryConvert.boolValue<string, object>(_otherInfo, key);
        }
        public string getStringFromOtherInfo(string key, string defaultValue = null)
        {
            return DictionaryConvert.stringValue<string, object>(_otherInfo, key, defaultValue);
        }

        public void removeOtherInfo(string key)
        {
            // A missing key is ignored.
            if(!_otherInfo.ContainsKey(key))
            {
                return;
            }
            _otherInfo.Remove(key);
        }

        public void triggerSkillInterval(string t, string tag, bool needReset = false, Dictionary<string, object> param = null, bool needRemove = false)
        {
            skillManager.triggerSkillInterval(t, tag, needReset, param, 0, needRemove);
        }

        public void removeSkillByTag(string tag)
        {
            skillManager.removeSkillByTag(tag);
        }
        #endregion
    }
}

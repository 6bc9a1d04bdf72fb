/*
 * Animation triggers that move a StateMachine into the state named by their config. TriggerFactory
 * picks a subclass from TriggerConfig.type and calls Init. Init must run before OnTrigger or the
 * type and config properties, because all of them read triggerConfig. TriggerConfig.Reload fills
 * in the type, the raw settings and the target state that a trigger reads.
 */
using System.Collections.Generic;

namespace EducationAnimation
{
    public abstract class Trigger
    {/// <summary>
        /// 工头技能
        /// </summary>
        public const string TriggerTypeForemanSkill = "foremanSkill";
        /// <summary>
        /// 界面发生上滑操作
        /// </summary>
        public const string TriggerTypeScrollUp = "scrollUp";
        /// <summary>
        /// 界面tab切换
        /// </summary>
        public const string TriggerTypeTabChange = "tabChange";
        /// <summary>
        /// 冷却技能
        /// </summary>
        public const string TriggerTypeCooldownSkill = "cooldownSkill";
        //-------Property------
        public string type { get { return triggerConfig.type; } }

        /// <summary>
        /// Returns the config's own dictionary, so changes made through it are also seen by the
        /// TriggerConfig.
        /// </summary>
        public Dictionary<string, object> config { get { return triggerConfig.config; } }
        //状态机
        public StateMachine machine { get; private set; }
        //触发器配置
        public TriggerConfig triggerConfig { get; private set; }
        //-------Method-------
        public abstract void Start();

        public abstract void Update(float dt);

        public abstract void Stop();

        /// <summary>
        /// Stores the config and machine. An override needs to keep this base call, because type,
        /// config and OnTrigger all read these properties.
        /// </summary>
        public virtual void Init(TriggerConfig config, StateMachine machine)
        {
            triggerConfig = config;
            this.machine = machine;
        }

        public virtual void OnTrigger()
        {
            // The machine decides whether the target state may be entered now; if it may not, this
            // event is dropped rather than queued.
            if (!machine.CanEnterState(triggerConfig.targetState))
            {
                return;
            }

            machine.Enter(triggerConfig.targetState);
        }

        /// <summary>
        /// Maps the four TriggerType constants to their subclasses and initializes the new trigger
        /// with the given config and machine.
        /// </summary>
        public static Trigger TriggerFactory(TriggerConfig config, StateMachine machine)
        {
            Trigger trigger = null;
            switch (config.type)
            {
                case TriggerTypeForemanSkill:
                    trigger = new ForemanSkillTrigger();
                    break;
                case TriggerTypeScrollUp:
                    trigger = new ScrollUpTrigger();
                    break;
                case TriggerTypeTabChange:
                    trigger = new TabChangeTrigger();
                    break;
                case TriggerTypeCooldownSkill:
                    trigger = new CooldownSkillTrigger();
                    break;
                default:
                    break;
            }

            trigger.Init(config, machine);

            return trigger;
        }
    }

    public class TriggerConfig
    {
        //-------Property------
        public string type { get; private set; }
        //具体的配置文件
        public Dictionary<string, object> config { get; private set; }
        //目标状态
        public string targetState { get; private set; }
        //-------Method-------
        public virtual void Reload(string type, Dictionary<string, object> config)
        {
            this.type = type;
            this.config = config;

            // The target state comes from the target key of the dictionary, or is null when that
            // key is absent.
            targetState = DictionaryConvert.stringValue(this.config, "target", null);
        }
    }
}

/*
 * Builds and runs a small state machine from a nested dictionary config.
 * StateMachineConfig.ReloadConfig parses the dictionary into TriggerConfig and StateConfig lists,
 * and StateMachine.Reload turns each of them into a live Trigger or State through the two
 * factories. Begin starts the triggers and enters the initial state, Update ticks the triggers and
 * then the current state, and End stops the triggers and exits the current state. States and
 * triggers are found by their type string, and each State keeps a reference back to the machine
 * that created it.
 */
using System;
using System.Collections.Generic;
using GameLib;

namespace EducationAnimation
{
    public class StateMachineConfig
    {
        public int id { get; private set; }
        public Dictionary<string, object> Config { get; private set; }
        
        /// <summary>
        /// Default initial state type, used until ReloadConfig overwrites it with the config's
        /// initState value.
        /// </summary>
        private string _initStateType = "init";
        public string initStateType
        {
            get { return _initStateType; }
        }

        private List<TriggerConfig> _triggerConfigs;
        public List<TriggerConfig> triggerConfigs
        {
            get { return _triggerConfigs; }
        }

        private List<StateConfig> _stateConfigs;
        public List<StateConfig> stateConfigs
        {
            get { return _stateConfigs; }
        }

        public StateMachineConfig()
        {
            _triggerConfigs = new List<TriggerConfig>();
            _stateConfigs = new List<StateConfig>();
        }

        /// <summary>
        /// Clears both lists before parsing, so calling this again replaces the previous
        /// configuration instead of appending to it. Expected shape: config["trigger"]["condition"]
        /// lists trigger type names, and config["trigger"][name] holds each trigger's settings.
        /// config["state"]["state"] lists state names, config["state"]["initState"] names the first
        /// state, and config["state"][name] holds each state's settings. For example, a state list
        /// ["idle","skill"] yields two StateConfig entries in that order.
        /// </summary>
        public void ReloadConfig(Dictionary<string, object> config)
        {
            _triggerConfigs.Clear();
            _stateConfigs.Clear();
            Config = config;
            id = DictionaryConvert.intValue(config, "id");

            // parse trigger settings
            var triggerConfig = DictionaryConvert.dictionaryValue(config, "trigger");
            var triggerTypeList = DictionaryConvert.listValue(triggerConfig, "condition");
            foreach (var type in triggerTypeList)
            {
                var typeString = ObjectConvert.toString(type);
                var triggerTypeConfig = new TriggerConfig();
                triggerTypeConfig.Reload(typeString, DictionaryConvert.dictionaryValue(triggerConfig, typeString));
                _triggerConfigs.Add(triggerTypeConfig);
            }

            // parse state settings
            var stateConfig = DictionaryConvert.dictionaryValue(config, "state");
            var stateTypeList = DictionaryConvert.listValue(stateConfig, "state");
            _initStateType = DictionaryConvert.stringValue(stateConfig, "initState");
            foreach (var type in stateTypeList)
            {
                var typeString = ObjectConvert.toString(type);
                var stateTypeConfig = new StateConfig();
                stateTypeConfig.Reload(typeString, DictionaryConvert.dictionaryValue(stateConfig, typeString));
                _stateConfigs.Add(stateTypeConfig);
            }
        }

        /// <summary>
        /// Returns the first entry whose type matches, or null when none does. With duplicate type
        /// names, only the first one can be reached.
        /// </summary>
        public TriggerConfig GetTriggerConfig(string type)
        {
            return _triggerConfigs.Find(x => x.type == type);
        }

        public StateConfig GetStateConfig(string type)
        {
            return _stateConfigs.Find(x => x.type == type);
        }
    }

    public abstract class State
    {
        public const string StateTypeIdle = "idle";
        public const string StateTypeSkill = "skill";
        public const string StateTypeInteract = "interact";
        public const string StateTypeLazy = "Lazy";
        public const string StateTypeNpcLeave = "npcLeave";
        public const string StateTypeNpcIdle = "npcIdle";
        public const string StateTypeNpcGuide = "npcGuide";
        public abstract bool IsValidNextState(State nextState);
        public abstract void DidEnter(State previousState);
        public abstract void Update(float dt);
        public abstract void WillExit(State nextState, bool disposed);

        /// <summary>
        /// Maps the config's type string to a concrete State class, then binds the new state to its
        /// config and machine through Init.
        /// </summary>
        public static State StateFactory(StateConfig config, StateMachine machine)
        {
            State state = null;
            switch (config.type)
            {
                case StateTypeIdle:
                    state = new IdleState();
                    break;
                case StateTypeSkill:
                    state = new SkillState();
                    break;
                case StateTypeInteract:
                    state = new InteractState();
                    break;
                case StateTypeNpcLeave:
                    state = new HousekeeperMoveState();
                    break;
                case StateTypeNpcIdle:
                    state = new HousekeeperIdleState();
                    break;
                case StateTypeNpcGuide:
                    state = new HousekeeperGuideState();
                    break;
                case StateTypeLazy:
                    state = new LazyState();
                    break;
            }
            state.Init(config, machine);
            return state;
        }

        public string type
        {
            get { return stateConfig.type; }
        }

        public Dictionary<string, object> config
        {
            get { return stateConfig.config; }
        }

        public StateMachine machine { get; private set; }
        public StateConfig stateConfig { get; private set; }
        /// <summary>
        /// type and config are read through stateConfig, so they only hold values after Init has
        /// run.
        /// </summary>
        public virtual void Init(StateConfig config, StateMachine machine)
        {
            stateConfig = config;
            this.machine = machine;
        }
    }

    public class StateConfig
    {
        public string type { get; private set; }
        public Dictionary<string, object> config { get; private set; }
        public virtual void Reload(string type, Dictionary<string, object> config)
        {
            this.type = type;
            this.config = config;
        }
    }

	public class StateMachine
	{
		public int id
		{
			get { return config.id; }
		}
		
		public StateMachineConfig config { get; private set; }
		
		private List<Trigger> _triggers;
		public List<Trigger> triggers
		{
			get { return _triggers; }
		}
		
		private List<State> _states;
		public List<State> states
		{
			get { return _states; }
		}	
		
		private State _currentState;
		public State currentState
		{
			get { return _currentState; }
		}
		
		public bool enabled { get; private set; }
		public StateMachine()
		{
			_triggers = new List<Trigger>();
			_states = new List<State>();
		}
	
		/// <summary>
		/// Rebuilds triggers and states from the given config in list order, passing this machine
		/// to each factory so the created objects can call back into it. currentState is not
		/// changed here.
		/// </summary>
		public virtual void Reload(StateMachineConfig config)
		{
			this.config = config;
			_triggers.Clear();
			_states.Clear();
			foreach (var triggerConfig in this.config.triggerConfigs)
			{
				var trigger = Trigger.TriggerFactory(triggerConfig, this);
				_triggers.Add(trigger);
			}
			foreach (var stateConfig in this.config.stateConfigs)
			{
				var state = State.StateFactory(stateConfig, this);
				_states.Add(state);
			}
		}
		
		protected virtual void StartTrigger()
		{
			foreach (var trigger in _triggers)
			{
				trigger.Start();
			}
		}
		
		protected virtual void StopTrigger()
		{
			foreach (var trigger in _triggers)
			{
				trigger.Stop();
			}
		}
		
		/// <summary>
		/// Returns null both when no trigger has the type and when the match is not of type T.
		/// </summary>
		public T GetTrigger<T>(string type) where T: Trigger
		{
			var trigger = _triggers.Find(x => x.type == type);
			return trigger == null ? null : trigger as T;
		}
		
		/// <summary>
		/// Depends on Reload having set config; initStateType names the state to look up.
		/// </summary>
		public T GetInitState<T>() where T: State
		{
			return GetState<T>(config.initStateType);
		}
		
		public T GetState<T>(string type) where T: State
		{
			var state = _states.Find(x => x.type == type);
			return state == null ? null : state as T;
		}

		/// <summary>
		/// Triggers start before the first state is entered, and enabled becomes true only after
		/// entry. A passed-in state is looked up again by its type, so the state entered is the
		/// machine's own state of that type.
		/// </summary>
		public void Begin(State state = null)
		{
			StartTrigger();
			if (state == null)
			{
				state = GetInitState<State>();
			}
			Enter(state.type);
			enabled = true;
		}

		/// <summary>
		/// With no current state, any target is allowed. Otherwise the current state decides, and
		/// it receives null when stateType is unknown.
		/// </summary>
		public bool CanEnterState(string stateType)
		{
			if (_currentState == null)
			{
				return true;
			}
			return _currentState.IsValidNextState(GetState<State>(stateType));
		}
	
		/// <summary>
		/// Does not consult CanEnterState, so callers that need the check must call it first.
		/// Order: the old state's WillExit sees the new state, currentState is then switched, and
		/// DidEnter then sees the old state. An unknown stateType exits the current state and
		/// leaves currentState null.
		/// </summary>
		public void Enter(string stateType)
		{
			var state = GetState<State>(stateType);
			if (_currentState != null)
			{
				_currentState.WillExit(state, false);
			}
			var prevState = _currentState;
			_currentState = state;
			if (_currentState != null)
			{
				_currentState.DidEnter(prevState);
			}
		}

		/// <summary>
		/// Triggers are ticked on every call, even when no state is current.
		/// </summary>
		public void Update(float dt)
		{
			foreach (var trigger in _triggers)
			{
				trigger.Update(dt);
			}
			if (_currentState == null)
			{
				return;
			}
			_currentState.Update(dt);
		}

		/// <summary>
		/// Passes null as the next state along with the disposed flag; Enter always passes false
		/// for that flag.
		/// </summary>
		public void End(bool disposed = true)
		{
			enabled = false;

			StopTrigger();
			if (_currentState != null)
			{
				_currentState.WillExit(null, disposed);
				_currentState = null;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using Battle;
using UnityEngine;

/// <summary>
/// The battle's data: objects made by class name, the records of the replay, and the battle
/// tables (skills, animations, hero configs), each read once from its JSON file and kept until
/// battleClear.
/// </summary>
public sealed class DataUtils : SingletonData<DataUtils>
{
    private const string UnitSkillConfigName = "UnitSkillConfig";
    private const string HeroSkillConfigName = "HeroSkillConfig";
    private const string SpliceKeysKey = "spliceKeys";

    private readonly Dictionary<string, Dictionary<string, object>> _tables = new Dictionary<string, Dictionary<string, object>>();
    private Dictionary<string, SkillConfigObject> _unitSkillConfig;
    private Dictionary<string, SkillConfigObject> _heroSkillConfig;

    public Dictionary<string, SkillConfigObject> unitSkillConfig
    {
        get
        {
            if (_unitSkillConfig == null)
            {
                _unitSkillConfig = ReadSkillConfig(UnitSkillConfigName);
            }
            return _unitSkillConfig;
        }
    }

    public Dictionary<string, SkillConfigObject> heroSkillConfig
    {
        get
        {
            if (_heroSkillConfig == null)
            {
                _heroSkillConfig = ReadSkillConfig(HeroSkillConfigName);
            }
            return _heroSkillConfig;
        }
    }

    /// <summary>
    /// The type of the game's code with this full name, e.g. "Battle.KofRoundRule"; null when
    /// there is none.
    /// </summary>
    public static Type getType(string typeName)
    {
        return typeof(DataUtils).Assembly.GetType(typeName);
    }

    /// <summary>
    /// A new rule or skill of the type, made with an empty parameter table when its constructor
    /// takes one (as every battle rule's does).
    /// </summary>
    public T getSkillActivator<T>(Type type) where T : class
    {
        if (type.GetConstructor(new Type[] { typeof(Dictionary<string, object>) }) != null)
        {
            return Activator.CreateInstance(type, new object[] { new Dictionary<string, object>() }) as T;
        }
        return Activator.CreateInstance(type) as T;
    }

    /// <summary>
    /// A new object of the named class, looked up as given and then in the Battle namespace; a
    /// component is made on a new scene object of that name.
    /// </summary>
    public T getObject<T>(string className) where T : class
    {
        Type type = getType(className) ?? getType("Battle." + className);
        if (type == null)
        {
            Debug.LogError("DataUtils getObject: no class " + className);
            return null;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return new GameObject(className).AddComponent(type) as T;
        }
        return Activator.CreateInstance(type) as T;
    }

    /// <summary>
    /// A replay record of the given kind (shoot, skill start and stop …) carrying one number.
    /// </summary>
    public ProtocolObject getProtocolObject(int type, int value)
    {
        var protocolObject = new IntProtocolObject();
        protocolObject.type = (byte)type;
        protocolObject.obj = value;
        return protocolObject;
    }

    /// <summary>
    /// An empty record of the kind, to be filled by readBytes.
    /// </summary>
    public ProtocolObject getProtocolObjectByType(byte type)
    {
        var protocolObject = new IntProtocolObject();
        protocolObject.type = type;
        return protocolObject;
    }

    /// <summary>
    /// The JSON table of that name ("&lt;name&gt;.json"); null when there is no such file.
    /// </summary>
    public Dictionary<string, object> getDictionaryData(string name)
    {
        Dictionary<string, object> table;
        if (_tables.TryGetValue(name, out table))
        {
            return table;
        }
        TextAsset textAsset = SingletonData<FileUtils>.Instance.LoadFromFile<TextAsset>(name + ".json");
        if (textAsset != null)
        {
            table = JsonParse.DeserializeObject<Dictionary<string, object>>(textAsset.text);
        }
        _tables[name] = table;
        return table;
    }

    /// <summary>
    /// The animations of a table, by key.
    /// </summary>
    public Dictionary<string, UnitAnimeObject> getUnitAnimes(string name)
    {
        return ToObjects(getDictionaryData(name), entry => new UnitAnimeObject(entry));
    }

    /// <summary>
    /// The splice keys listed under "spliceKeys" in a table, by name.
    /// </summary>
    public Dictionary<string, UnitSpliceObject> getAnimeSpliceKeys(string name)
    {
        return ToObjects(getDictionaryData(name).dictionaryValue(SpliceKeysKey), entry => new UnitSpliceObject(entry));
    }

    /// <summary>
    /// Reads the skill tables before a battle builds its units.
    /// </summary>
    public void battlePrepare()
    {
        _unitSkillConfig = ReadSkillConfig(UnitSkillConfigName);
        _heroSkillConfig = ReadSkillConfig(HeroSkillConfigName);
    }

    /// <summary>
    /// Drops every table read for the battle.
    /// </summary>
    public void battleClear()
    {
        _tables.Clear();
        _unitSkillConfig = null;
        _heroSkillConfig = null;
    }

    private Dictionary<string, SkillConfigObject> ReadSkillConfig(string name)
    {
        return ToObjects(getDictionaryData(name), entry => new SkillConfigObject(entry));
    }

    /// <summary>
    /// Each entry of the table made into an object, by key; empty when there is no table.
    /// </summary>
    private static Dictionary<string, T> ToObjects<T>(Dictionary<string, object> table, Func<Dictionary<string, object>, T> create)
    {
        var objects = new Dictionary<string, T>();
        if (table != null)
        {
            foreach (var pair in table)
            {
                objects[pair.Key] = create(pair.Value.toDictionary());
            }
        }
        return objects;
    }
}

/*
 * Holds one food's settings taken from a key/value dictionary. ReloadConfig keeps a reference to
 * that dictionary and reads its id, type, exp and grade entries into fields that only this class
 * can set, so callers see them through read-only getters.
 */
using System.Collections.Generic;

public class FoodConfig
{
    public FoodConfig()
    {
    }

    private Dictionary<string, object> _config;

    public Dictionary<string, object> Config
    {
        get { return _config; }
        private set { _config = value; }
    }

    private int _id;

    public int Id
    {
        get { return _id; }
        private set { _id = value; }
    }

    /// <summary>
    /// 食物类型(level, skill, grade, tier)
    /// </summary>
    private string _type;

    public string Type
    {
        get { return _type; }
        private set { _type = value; }
    }

    /// <summary>
    /// 食物产出经验
    /// </summary>
    private int _exp;

    public int Exp
    {
        get { return _exp; }
        private set { _exp = value; }
    }

    public int Grade
    {
        get { return _grade; }
        private set { _grade = value; }
    }


    public void ReloadConfig(Dictionary<string, object> config)
    {
        // An empty config returns before anything is assigned, so the previous dictionary and
        // values stay in place.
        if (DictionaryConvert.isEmpty(config)) return;

        _config = config;

        _id = DictionaryConvert.intValue(_config, "id");
        _type = DictionaryConvert.stringValue(_config, "type");
        _exp = DictionaryConvert.intValue(_config, "exp");
        Grade = DictionaryConvert.intValue(_config, "grade");
    }

    private int _grade;
}

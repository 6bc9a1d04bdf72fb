/*
 * Reads a material's id and cost id from its config dictionary; an empty dictionary leaves the
 * previous values.
 */
using System.Collections.Generic;

public class MaterialConfig
{
    public Dictionary<string, object> Config;

    public int Id { get; private set; }
    public int CostId { get; private set; }

    public struct Keys
    {
        public const string id = "id";
        public const string costId = "costId";
    }
    public void ReloadConfig(Dictionary<string, object> config)
    {
        if (config.isEmpty()) return;
        Config = config;
        Id = Config.intValue("id");
        CostId = Config.intValue("costId");
    }
}

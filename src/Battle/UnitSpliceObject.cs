/*
 * Reads a key and a default value from a config dictionary, passing string.Empty as the fallback
 * when reading "default".
 */
using System.Collections.Generic;

namespace Battle
{
    public class UnitSpliceObject
    {
        public string key;
        public string defaultValue;

        public UnitSpliceObject(Dictionary<string, object> parameters)
        {
            key = DictionaryConvert.stringValue(parameters, "key");
            defaultValue = DictionaryConvert.stringValue(parameters, "default", string.Empty);
        }
    }
}

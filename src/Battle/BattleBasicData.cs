/*
 * Holds the battle's basic settings. preloadConfig keeps the given input and reads the "time"
 * value from the "basic" section of its BattleConfig.
 */
using System.Collections.Generic;

namespace Battle
{
    public class BattleBasicData
    {
        public float time { get; private set; }
        public BattleInput battleInput { get; private set; }

        public BattleBasicData()
        {

        }

        public void preloadConfig(BattleInput input)
        {
            battleInput = input;

            Dictionary<string, object> basicProperties = battleInput.BattleConfig.dictionaryValue("basic");
            time = basicProperties.floatValue("time");
        }
    }
}

/*
 * Turns one animation config dictionary into typed fields. It also precomputes the Exist flags so
 * that later code checks a bool instead of testing for null or "none" again.
 */
using System;
using System.Collections.Generic;

namespace Battle
{
    public class UnitAnimeObject
    {
        //基本属性
        public string animateName;
        public bool loop;
        public bool setupPose;
        public bool spliceAnimate;

        public string configKey;

        public float timeScale;

        //特殊属性
        public List<object> skills;

        public string[] next;
        public List<string> preventBy;

        //因为有缓存机制，所以需要标记存不存在方便后边的存在判断
        public bool animateNameExist = false;
        public bool skillsExist = false;
        public bool nextExist = false;
        public bool preventByExist = false;
        public bool effectExist = false;

        public UnitAnimeObject(Dictionary<string, object> parameters)
        {
            // "%@" placeholders become "{0}" so the name can later be filled in with
            // string.Format; for example, "run_%@" becomes "run_{0}". Both this line and the next
            // use the indexer, so a missing "animateName" or "loop" key throws
            // KeyNotFoundException.
            animateName = ObjectConvert.toString(parameters["animateName"]).Replace("%@", "{0}");
            loop = ObjectConvert.toBool(parameters["loop"]);
            setupPose = DictionaryConvert.boolValue(parameters, "setupPose", false);
            spliceAnimate = DictionaryConvert.boolValue(parameters, "spliceAnimate", false);

            configKey = DictionaryConvert.stringValue(parameters, "configKey");

            // When "timeScale" is absent, the animation plays at normal speed, 1.
            timeScale = DictionaryConvert.floatValue(parameters, "timeScale", 1);

            skills = DictionaryConvert.listValue(parameters, "skill");

            var nexts = getStrings(parameters, "next");

            next = nexts?.ToArray();
            preventBy = getStrings(parameters, "preventBy");

            // A name of "none" counts as no animation.
            animateNameExist = animateName != null && animateName != "none";

            skillsExist = skills != null;
            nextExist = next != null;
            preventByExist = preventBy != null;
        }

        /// <summary>
        /// This keeps only the non-null entries that are not equal to Lowercase.None. It returns
        /// null rather than an empty list, so a true nextExist or preventByExist flag means at
        /// least one usable value exists. Each element is cast to string, so a non-string entry
        /// throws InvalidCastException.
        /// </summary>
        private List<string> getStrings(Dictionary<string, object> parameters, string key)
        {
            List<object> values = DictionaryConvert.listValue(parameters, key, null);
            if (values != null && values.Count > 0)
            {
                List<string> results = new List<string>();
                foreach (string str in values)
                {
                    if (str == null || StringConvert.equals(str, Lowercase.None))
                    {
                        continue;
                    }

                    results.Add(str);
                }

                if (results.Count > 0)
                {
                    return results;
                }
            }

            return null;
        }
    }
}

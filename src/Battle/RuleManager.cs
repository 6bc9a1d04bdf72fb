/*
 * Holds the battle's list of Rule objects and relays each battle event to all of them in turn.
 * addRule names a rule, hands it the current battleNode and calls its start before storing it, so
 * battleNode must be assigned before rules are added. Every broadcast method reads _rules.ToArray
 * once and loops over that array with its length fixed beforehand. stop ends every rule through
 * removeAllRules and then drops battleNode.
 */
using UnityEngine;

namespace Battle {
    public class RuleManager {
        public BattleNode battleNode;
        private ExtendList<Rule> _rules;

        public RuleManager() {
            _rules = new ExtendList<Rule>();
        }

        public Rule[] rules {
            get {
                return _rules.ToArray;
            }
        }

        public void addRule(Rule rule) {
            // The default name is the rule's class name, so two rules of one type share a name and
            // getRuleByName finds only the first of them.
            addRule(rule, rule.GetType().Name);
        }

        public void addRule(Rule rule, string name) {
            // Name and battleNode are set before start runs, since a rule's start may read
            // battleNode; the rule joins the list only after start returns.
            rule.name = name;
            rule.battleNode = battleNode;
            rule.start();
            _rules.Add(rule);
        }

        public void updateBattleStatus(BattleStatus status) {
            Rule[] temp = _rules.ToArray;
            int i;
            int tempCount = temp.Length;
            for (i = 0; i < tempCount; i++) {
                Rule rule = temp[i];
                rule.updateBattleStatus(status);
            }
        }

        public void update(float dt) {
            Rule[] temp = _rules.ToArray;
            int i;
            int tempCount = temp.Length;
            for (i = 0; i < tempCount; i++) {
                Rule rule = temp[i];
                rule.update(dt);
            }
        }

        public void removeAllRules() {
            Rule[] temp = _rules.ToArray;
            int i;
            int tempCount = temp.Length;
            for (i = 0; i < tempCount; i++) {
                Rule rule = temp[i];
                // Every rule gets its stop call before the list is emptied.
                rule.stop();
            }
            _rules.Clear();
        }

        public void stop() {
            removeAllRules();
            battleNode = null;
        }

        public Rule getRuleByName(string name) {
            Rule[] temp = _rules.ToArray;
            int i;
            int tempCount = temp.Length;
            for (i = 0; i < tempCount; i++) {
                Rule r = temp[i];
                // Exact string match; returns null when no rule has this name.
                if (r.name == name) {
                    return r;
                }
            }
            return null;
        }

        public void roundTime() {
            Rule[] temp = _rules.ToArray;
            int i;
            int tempCount = temp.Length;
            for (i = 0; i < tempCount; i++) {
                Rule rule = temp[i];
                rule.roundTime();
            }
        }

        public void startRound(int round) {
            Rule[] temp = _rules.ToArray;
            int i;
            int tempCount = temp.Length;
            for (i = 0; i < tempCount; i++) {
                Rule rule = temp[i];
                rule.startRound(round);
            }
        }

        public void roundOver(bool time) {
            Rule[] temp = _rules.ToArray;
            int i;
            int tempCount = temp.Length;
            for (i = 0; i < tempCount; i++) {
                Rule rule = temp[i];
                rule.roundOver(time);
            }
        }

        public void changeReplayState() {
            Rule[] temp = _rules.ToArray;
            int i;
            int tempCount = temp.Length;
            for (i = 0; i < tempCount; i++) {
                Rule rule = temp[i];
                rule.changeReplayState();
            }
        }
    }

}

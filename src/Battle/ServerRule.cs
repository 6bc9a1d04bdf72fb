/*
 * Rule subclass that only forwards its parameter dictionary to the Rule constructor.
 */
using System.Collections.Generic;

namespace Battle {
    public class ServerRule : Rule {

        public ServerRule(Dictionary<string, object> parameters) : base(parameters) {

        }
    }
}

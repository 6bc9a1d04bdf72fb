/*
 * Battle rule for the client that adds no behaviour of its own to Rule.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
    /// <summary>
    /// 客户端战斗规则
    /// </summary>
    public class ClientRule : Rule
    {
        public ClientRule(Dictionary<string, object> parameters) : base(parameters)
        { }
    }
}

/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using UnityEngine;
using FairyGUI;

namespace ShareUI
{
    public class MantoShareNode
    {
        public MantoShareNode()
        {
        }
    }

}

/*
 * A plain class, not a UI component; its constructor and Reload, which takes an ObjectKeyCount,
 * have empty bodies.
 */
using UnityEngine;
using FairyGUI;
using Spine.Unity;

namespace TrialUI
{
    public class RewardCellNode
    {
        public RewardCellNode()
        {

        }

        public void Reload(ObjectKeyCount kc)
        {
        }
    }
}

/*
 * Component from the CommonUI package that binds one controller and its first three children to
 * fields after base construction. The children are a loader, a text field and a ForemanAvatarNode.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class RewardHoriNode : GComponent
    {
        public Controller status;
        public GLoader resourceIcon;
        public GTextField countLabel;
        public ForemanAvatarNode foremaNode;
        public const string URL = "ui://qplaitbvksa9taba";

        public static RewardHoriNode CreateInstance()
        {
            return (RewardHoriNode) UIPackage.CreateObject("CommonUI", "RewardHoriNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.resourceIcon = (GLoader) base.GetChildAt(0);
            this.countLabel = (GTextField) base.GetChildAt(1);
            // The cast throws if child 2 is not a ForemanAvatarNode or a subclass of it.
            this.foremaNode = (ForemanAvatarNode) base.GetChildAt(2);
        }
    }
}

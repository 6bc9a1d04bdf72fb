/*
 * Binds a component from the InviteFriendsUI package to typed fields: a text input, a close button
 * and a confirm button. It has no handlers of its own, so whoever creates it must wire the
 * buttons.
 */
namespace InviteFriendsUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UIAssetPackage;
    using UIUtils;
    using UnityEngine;

    public class InviteImportNode : GComponent
    {
        public const string URL = "ui://s3qlub9ubce4b";
        public GTextInput inputLabel;
        public GButton closeButton;
        public GButton confirmBtn;

        public InviteImportNode()
        {
        }

        public static InviteImportNode CreateInstance()
        {
            return (InviteImportNode) UIPackage.CreateObject("InviteFriendsUI", "InviteImportNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Children are fetched by position in the package layout, so reordering that layout
            // breaks these casts.
            this.inputLabel = (GTextInput) base.GetChildAt(2);
            this.closeButton = (GButton) base.GetChildAt(3);
            this.confirmBtn = (GButton) base.GetChildAt(4);
        }
    }
}

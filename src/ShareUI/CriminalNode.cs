/*
 * Share card wrapper that binds two controllers, three children and one transition after the base
 * build. status and bgStatus are the first and second controllers, so swapping their order in the
 * layout swaps what each field drives.
 */
namespace ShareUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class CriminalNode : GComponent
    {
        public Controller status;
        public Controller bgStatus;
        public GImage bg1;
        public GLoader avatarIcon;
        public GTextField nameLabel;
        public Transition animation;
        public const string URL = "ui://1n3opahk7inwx";

        public static CriminalNode CreateInstance()
        {
            return (CriminalNode)UIPackage.CreateObject("ShareUI", "CriminalNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
            this.bgStatus = this.GetControllerAt(1);
            this.bg1 = (GImage)this.GetChildAt(1);
            this.avatarIcon = (GLoader)this.GetChildAt(2);
            this.nameLabel = (GTextField)this.GetChildAt(5);
            // animation is the component's first transition; the base build creates transitions
            // along with children and controllers, so this lookup needs the base call above.
            this.animation = this.GetTransitionAt(0);
        }
    }
}

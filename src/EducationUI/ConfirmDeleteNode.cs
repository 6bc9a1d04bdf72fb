/*
 * Confirmation panel content that binds seven children in order from 0 to 6. These are a
 * background component, an avatar button, name, level and content texts, a graph between name and
 * level, and a group. Because every index is used, inserting or moving a child in the package
 * shifts every field after it.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class ConfirmDeleteNode : GComponent
    {
        public GComponent bgNode;
        public GButton avatarNode;
        public GTextField nameLabel;
        public GGraph nameTempNode;
        public GTextField levelLabel;
        public GTextField contentLabel;
        public GGroup group;
        public const string URL = "ui://i5c3g3lsidc98f";

        public static ConfirmDeleteNode CreateInstance()
        {
            return (ConfirmDeleteNode) UIPackage.CreateObject("EducationUI", "ConfirmDeleteNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bgNode = (GComponent) base.GetChildAt(0);
            this.avatarNode = (GButton) base.GetChildAt(1);
            this.nameLabel = (GTextField) base.GetChildAt(2);
            // nameTempNode is a GGraph kept alongside nameLabel; this class only stores the
            // reference.
            this.nameTempNode = (GGraph) base.GetChildAt(3);
            this.levelLabel = (GTextField) base.GetChildAt(4);
            this.contentLabel = (GTextField) base.GetChildAt(5);
            this.group = (GGroup) base.GetChildAt(6);
        }
    }
}

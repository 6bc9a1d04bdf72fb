/*
 * Binds the children of a CommonUI package component to typed fields. ConstructFromXML fills each
 * field by position once the base class has built the children.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class BattlePrepareInfoNode : GComponent
    {
        public CommonAlertNode background;
        public GTextField desLabel;
        public AlertConfirmButton okButton;
        public AlertCancelButton cancelButton;
        public GGroup mainGroup;

        public const string URL = "ui://qplaitbv9wf4tadd";

        public BattlePrepareInfoNode()
        {
        }

        public static BattlePrepareInfoNode CreateInstance()
        {
            return (BattlePrepareInfoNode)UIPackage.CreateObject("CommonUI", "BattlePrepareInfoNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            background = (CommonAlertNode)GetChildAt(0);
            desLabel = (GTextField)GetChildAt(1);
            okButton = (AlertConfirmButton)GetChildAt(2);
            cancelButton = (AlertCancelButton)GetChildAt(3);
            // Index 4 is skipped and left unbound. Reordering children in the package shifts these
            // indices and breaks the casts.
            mainGroup = (GGroup)GetChildAt(5);
        }
    }
}

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class CowboyCombatNode : GComponent
    {
        public Controller status;
        public GImage bg;
        public GImage combatIcon;
        public GRichTextField valueLabel;

        public const string URL = "ui://qplaitbvmgwbtad8";

        public CowboyCombatNode()
        {
        }

        public static CowboyCombatNode CreateInstance()
        {
            return (CowboyCombatNode)UIPackage.CreateObject("CommonUI", "CowboyCombatNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Setting status.selectedIndex switches between the pages the package defines for this
            // node.
            status = GetControllerAt(0);
            bg = (GImage)GetChildAt(0);
            combatIcon = (GImage)GetChildAt(1);
            valueLabel = (GRichTextField)GetChildAt(2);
        }
    }
}

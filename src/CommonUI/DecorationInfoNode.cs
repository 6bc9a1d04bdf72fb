using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class DecorationInfoNode : GComponent
    {
        public DecorationAttributeTab coinAttribute;

        public const string URL = "ui://qplaitbvs21etaap";

        public DecorationInfoNode()
        {
        }

        public static DecorationInfoNode CreateInstance()
        {
            return (DecorationInfoNode)UIPackage.CreateObject("CommonUI", "DecorationInfoNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The nested tab is cast to its own class, so its bg and countLabel are already bound
            // when this line runs.
            coinAttribute = (DecorationAttributeTab)GetChildAt(0);
        }
    }
}

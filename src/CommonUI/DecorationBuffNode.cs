using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class DecorationBuffNode : GLabel
    {
        public GGraph labelShowGraph;
        public GGraph labelGraph;
        public GTextField productLabel;

        public const string URL = "ui://qplaitbvjshjtabt";

        public DecorationBuffNode()
        {
        }

        public static DecorationBuffNode CreateInstance()
        {
            return (DecorationBuffNode)UIPackage.CreateObject("CommonUI", "DecorationBuffNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The graphs sit at indices 2 and 3 and the text field at 4, so inserting a child
            // earlier in the package shifts every index.
            labelShowGraph = (GGraph)GetChildAt(2);
            labelGraph = (GGraph)GetChildAt(3);
            productLabel = (GTextField)GetChildAt(4);
        }
    }
}

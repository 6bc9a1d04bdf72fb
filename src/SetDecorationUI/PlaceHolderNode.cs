/*
 * Wrapper in the decoration package that exposes its first child as a graph named holder; the base
 * build must run first, and the cast fails if child 0 stops being a GGraph.
 */
namespace SetDecorationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class PlaceHolderNode : GComponent
    {
        public GGraph holder;
        public const string URL = "ui://69ohh5h6p8c64";

        public static PlaceHolderNode CreateInstance()
        {
            return (PlaceHolderNode)UIPackage.CreateObject("SetDecorationUI", "PlaceHolderNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.holder = (GGraph)this.GetChildAt(0);
        }
    }
}

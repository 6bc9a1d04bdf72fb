/*
 * Component from the CommonUI package. Once the base component is built, its first child is cast
 * to GImage and stored in starIdon.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class StarNode : GComponent
    {
        public GImage starIdon;
        public const string URL = "ui://qplaitbvvfpsa3q";

        public static StarNode CreateInstance()
        {
            return (StarNode) UIPackage.CreateObject("CommonUI", "StarNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.starIdon = (GImage) base.GetChildAt(0);
        }
    }
}

/*
 * Binds the generated OrderRequestItem label to its layout: CreateInstance builds it from the
 * EducationUI package, and ConstructFromXML fills the fields from children by index.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    public partial class OrderRequestItem : GLabel
    {
        public GImage background;
        public GGraph eftDownGraph;
        public GLoader objectIcon;
        public GGraph eftUpGraph;

        public const string URL = "ui://i5c3g3lstlgltadite";

        public OrderRequestItem()
        {
        }

        public static OrderRequestItem CreateInstance()
        {
            return (OrderRequestItem)UIPackage.CreateObject("EducationUI", "OrderRequestItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            background = (GImage)GetChildAt(0);
            eftDownGraph = (GGraph)GetChildAt(1);
            objectIcon = (GLoader)GetChildAt(2);
            // Index 3 is skipped, so the upper effect graph is child 4; these positions must match
            // the layout.
            eftUpGraph = (GGraph)GetChildAt(4);
        }
    }
}

/*
 * Binds the generated OrderPaperCellNode component to its EducationUI package layout:
 * CreateInstance asks UIPackage to build it, and ConstructFromXML, after the base builds the tree,
 * caches the first controller, first child and first three transitions in public fields.
 */
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    public partial class OrderPaperCellNode : GComponent
    {
        public Controller status;
        public OrderPaperNode paperNode;
        public Transition completeAndRefreshTran;
        public Transition refreshTran;
        public Transition completeTran;

        public const string URL = "ui://i5c3g3lspqg09z";

        public OrderPaperCellNode()
        {
        }

        public static OrderPaperCellNode CreateInstance()
        {
            return (OrderPaperCellNode)UIPackage.CreateObject("EducationUI", "OrderPaperCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Lookups are by position, so reordering the layout changes what each field gets; the
            // cast below throws if child 0 is not an OrderPaperNode.
            status = GetControllerAt(0);
            paperNode = (OrderPaperNode)GetChildAt(0);
            completeAndRefreshTran = GetTransitionAt(0);
            refreshTran = GetTransitionAt(1);
            completeTran = GetTransitionAt(2);
        }
    }
}

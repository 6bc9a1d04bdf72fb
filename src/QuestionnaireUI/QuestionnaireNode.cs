/*
 * Wraps the questionnaire panel's package component and exposes its controller and all eleven
 * children as typed fields. CreateInstance builds it from the "QuestionnaireUI" package, and its
 * cast succeeds only after QuestionnaireUIBinder.BindAll has mapped this URL to this class.
 * ConstructFromXML then fills the fields by position, so the field order follows the child order
 * in the package layout.
 */
namespace QuestionnaireUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class QuestionnaireNode : GComponent
    {
        public Controller status;
        public GImage bg;
        public GTextField titleLabel;
        public GImage bg1;
        public GTextField titleLabel2;
        public QuestionnaireListNode contentNode;
        public QuestionnaireBTreeNode inputNode;
        public SumnitBtn submitBtn;
        public GTextField tipsLabel;
        public GButton backButton;
        public GTextField btLabel;
        public GButton closeButton;
        /// <summary>
        /// Package item URL that QuestionnaireUIBinder registers this class under; it must match
        /// the item's URL in the loaded package.
        /// </summary>
        public const string URL = "ui://wd9hpe6xq1ess";

        public static QuestionnaireNode CreateInstance()
        {
            return (QuestionnaireNode)UIPackage.CreateObject("QuestionnaireUI", "QuestionnaireNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            // The base call builds the children and controllers from the XML, so every GetChildAt
            // and GetControllerAt below depends on it running first.
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
            this.bg = (GImage)this.GetChildAt(0);
            this.titleLabel = (GTextField)this.GetChildAt(1);
            this.bg1 = (GImage)this.GetChildAt(2);
            this.titleLabel2 = (GTextField)this.GetChildAt(3);
            // Children 4 to 6 are themselves extension classes, so these casts throw
            // InvalidCastException unless their types were registered before this node is built.
            this.contentNode = (QuestionnaireListNode)this.GetChildAt(4);
            this.inputNode = (QuestionnaireBTreeNode)this.GetChildAt(5);
            this.submitBtn = (SumnitBtn)this.GetChildAt(6);
            this.tipsLabel = (GTextField)this.GetChildAt(7);
            this.backButton = (GButton)this.GetChildAt(8);
            this.btLabel = (GTextField)this.GetChildAt(9);
            this.closeButton = (GButton)this.GetChildAt(10);
        }
    }
}

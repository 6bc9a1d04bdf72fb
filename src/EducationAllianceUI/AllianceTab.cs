/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

namespace EducationAllianceUI
{
    using UnityEngine;
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class AllianceTab : GComponent
    {
        /// <summary>
        /// Not bound in ConstructFromXML; the parent panel assigns it, and applicantsBtnEvent needs
        /// it set before a click.
        /// </summary>
        public GTextField noApplicantsLabel;
        public Controller tab;
        public GButton activityBtn;
        public GButton applicantsBtn;
        public GButton shopBtn;
        public const string URL = "ui://gehr1k36qklx5";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            awake();
        }

        private void awake()
        {
            // Each button sets a different tab on the shared mates node.
            this.activityBtn.onClick.Add(this.activityBtnEvent);
            this.applicantsBtn.onClick.Add(this.applicantsBtnEvent);
            this.shopBtn.onClick.Add(this.shopBtnEvent);
        }

        private void activityBtnEvent()
        {
            EducationUI.EducationNode.educationNode.matesNode.Tab = EducationUI.MatesNodeTab.AllianceActivity;
        }

        private void applicantsBtnEvent()
        {
            EducationUI.EducationNode.educationNode.matesNode.Tab = EducationUI.MatesNodeTab.AllianceApplicants;
            // Refreshes the shared label on every switch to applicants: it shows only when the
            // alliance has zero applications.
            this.noApplicantsLabel.visible =
                DataHandler<AllianceDataHandler>.Instance.MyAllianceData.getAllianceApplicationDatas().Count == 0;
        }

        private void shopBtnEvent()
        {
            EducationUI.EducationNode.educationNode.matesNode.Tab = EducationUI.MatesNodeTab.AllianceShop;
        }

        public static AllianceTab CreateInstance()
        {
            return (AllianceTab)UIPackage.CreateObject("EducationAllianceUI", "AllianceTab");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Binds the first three children and the first controller; the tab controller is not
            // used in this class.
            tab = GetControllerAt(0);
            activityBtn = (GButton)GetChildAt(0);
            applicantsBtn = (GButton)GetChildAt(1);
            shopBtn = (GButton)GetChildAt(2);
        }
    }
}

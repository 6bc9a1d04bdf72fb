/*
 * Search bar component that binds one controller and all six children in display order: two
 * images, two text inputs, a delete button and a search button. The fields stay null until
 * ConstructFromXML runs during creation from package data.
 */
namespace EducationAllianceUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class SearchBar : GComponent
    {
        public Controller status;
        public GImage background;
        public GImage icon;
        public GTextInput inputLabel;
        public GTextInput inputAllianceLabel;
        public GButton deleteButton;
        public GButton searchBtn;
        public const string URL = "ui://gehr1k36qklxc";

        public static SearchBar CreateInstance()
        {
            return (SearchBar) UIPackage.CreateObject("EducationAllianceUI", "SearchBar");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller 0 is exposed as status; its pages are defined in the package, not in this
            // class.
            this.status = base.GetControllerAt(0);
            this.background = (GImage) base.GetChildAt(0);
            this.icon = (GImage) base.GetChildAt(1);
            // Two separate text inputs sit at indices 2 and 3, and this class only stores both
            // references.
            this.inputLabel = (GTextInput) base.GetChildAt(2);
            this.inputAllianceLabel = (GTextInput) base.GetChildAt(3);
            this.deleteButton = (GButton) base.GetChildAt(4);
            this.searchBtn = (GButton) base.GetChildAt(5);
        }
    }
}

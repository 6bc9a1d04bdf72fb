/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

namespace EducationAllianceUI
{
    using System.Collections.Generic;
    using UnityEngine;
    using FairyGUI;
    using FairyGUI.Utils;
    

    public class AllianceSearchCellNode : GComponent
    {
        public GImage bg;
        public GTextField nameLabel;
        public GComponent cupNode;
        public GLabel membersNode;
        public GLoader allianceIcon;
        public const string URL = "ui://gehr1k36qklx8";

        /// <summary>
        /// Set by reload and read on click, so reload must run before the cell can be clicked.
        /// </summary>
        private AllianceRecommendData _recommendData;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            // The click handler is added when the component is built and removed in Dispose.
            this.onClick.Add(this.showAllianceWindow);
        }

        public override void Dispose()
        {
            this._recommendData = null;
            this.onClick.Remove(this.showAllianceWindow);
            base.Dispose();
        }

        public void reload(AllianceRecommendData data)
        {
            this._recommendData = data;
            var cupNode = this.cupNode as CommonUI.AllianceCupNode;
            // The cup shows the alliance's total contribution as text.
            cupNode.countLabel.text = ObjectConvert.toString(data.TotalContribution);
            this.nameLabel.text = data.Name;
            this.allianceIcon.icon = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", data.SymbolId));
            var membersNode = this.membersNode as CommonUI.MembersNode;
            // Shows the member count over the configured limit, for example "8/30".
            membersNode.membersLabel.text = string.Concat(data.MemberCount, "/", DataHandler<AllianceDataHandler>.Instance.AllianceConfigData.MemberLimit);
        }

        private void showAllianceWindow()
        {
            // Opens the window for the alliance this cell was last reloaded with.
            var window = new AllianceWindow(this._recommendData.AllianceId);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        public static AllianceSearchCellNode CreateInstance()
        {
            return (AllianceSearchCellNode)UIPackage.CreateObject("EducationAllianceUI", "AllianceSearchCellNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Binding is by child index, so the layout order decides each field.
            bg = (GImage)GetChildAt(0);
            nameLabel = (GTextField)GetChildAt(1);
            cupNode = (GComponent)GetChildAt(2);
            membersNode = (GLabel)GetChildAt(3);
            allianceIcon = (GLoader)GetChildAt(4);
        }
    }
}

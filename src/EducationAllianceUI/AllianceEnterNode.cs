/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

namespace EducationAllianceUI
{
    using System;
    using UnityEngine;
    using FairyGUI;
    using FairyGUI.Utils;
    

    public class AllianceEnterNode : GComponent
    {
        /// <summary>
        /// Typed view of honorNode, cast once in awake and used by reload.
        /// </summary>
        private CommonUI.ResourceNode _honorNode;

        public GLoader allianceIcon;
        public GTextField allianceNameLabel;
        public GLabel membersNode;
        public GComponent honorNode;
        public const string URL = "ui://gehr1k36qklx4";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            awake();
        }

        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        private void awake()
        {
            // Expects the child to be a ResourceNode; with another type the cast gives null and
            // reload fails when it sets ResourceData.
            this._honorNode = this.honorNode as CommonUI.ResourceNode;
        }

        private void onDestroy()
        {

        }

        public void reload()
        {
            var data = DataHandler<AllianceDataHandler>.Instance.MyAllianceData;
            this.allianceNameLabel.text = data.Name;
            this._honorNode.ResourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(6);
            // The icon file name is built from the symbol id, so SymbolIconId 3 gives
            // "AllianceIcon3.png" before the full path is resolved.
            this.allianceIcon.icon = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", data.SymbolIconId));
            var membersNode = this.membersNode as CommonUI.MembersNode;
            // Shows current members over the configured limit, for example "12/30".
            membersNode.membersLabel.text = string.Concat(data.AllUserIds.Count, "/", DataHandler<AllianceDataHandler>.Instance.AllianceConfigData.MemberLimit);
        }

        public static AllianceEnterNode CreateInstance()
        {
            return (AllianceEnterNode)UIPackage.CreateObject("EducationAllianceUI", "AllianceEnterNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 is not bound; indexes follow the layout order.
            allianceIcon = (GLoader)GetChildAt(1);
            allianceNameLabel = (GTextField)GetChildAt(2);
            membersNode = (GLabel)GetChildAt(3);
            honorNode = (GComponent)GetChildAt(4);
        }
    }
}

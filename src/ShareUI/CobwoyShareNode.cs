/*
 * Fills a share card for a foreman with its icon, its localized name and its default star grade.
 * The children are bound by position in ConstructFromXML, and reloadInfo then fills them from a
 * ForemanConfig.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace ShareUI
{
    public class CobwoyShareNode : GComponent
    {
        public const string URL = "ui://1n3opahkq1wb6";

        public Controller status;
        public GImage cowboyBg;
        public GLoader cowboyIcon;
        public PostersWordsNode nameLabel;
        public GComponent starNode;

        public static CobwoyShareNode CreateInstance()
        {
            return (CobwoyShareNode)UIPackage.CreateObject("ShareUI", "CobwoyShareNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = this.GetControllerAt(0);
            cowboyBg = (GImage)this.GetChildAt(0);
            cowboyIcon = (GLoader)this.GetChildAt(1);
            nameLabel = (PostersWordsNode)this.GetChildAt(2);
            starNode = (GComponent)this.GetChildAt(3);
        }

        /// <summary>
        /// The icon and the title both come from the config's object data. starNode must actually
        /// be a StarGradeNode, because the cast result is used without a check.
        /// </summary>
        public void reloadInfo(ForemanConfig foremanConfig)
        {
            this.cowboyIcon.icon = foremanConfig.GetObjectData.FullUrl;
            this.nameLabel.setPostersWords(Common.LocalizedStringForKey(foremanConfig.GetObjectData.Title));

            CommonUI.StarGradeNode cowboyStar = this.starNode as CommonUI.StarGradeNode;
            cowboyStar.reload(foremanConfig.DefaultGrade);
        }
    }

}

/*
 * Header for the player's current league, showing its icon, level, promotion rule text and a
 * season countdown. Awake creates the formatter, reloads on each successful rank-list
 * notification, does a first reload, and starts a one-second repeating timer that refreshes the
 * countdown. OnDestroy, called from Dispose, undoes all of that.
 */
namespace LeagueUI
{
    using CommonUI;
    using FairyGUI;
    using FairyGUI.Utils;
    using GameLib.NotificationCenter;
    using UIAssetPackage;
    using UIUtils;
    using UnityEngine;

    public class LeagueInfoNode : GComponent
    {
        public const string URL = "ui://085xc59tpg2ok";
        private DateTimeFormatter _dateTimeFormatter;
        /// <summary>
        /// A rich-text image tag that is inserted into the rule text as its second format argument.
        /// </summary>
        private string _badgeIcon = "<img src='ui://CommonUI/BadgeIcon' width='80' height='80'/>";
        public GImage bg;
        public GLabel leagueIcon;
        public GTextField label1;
        public GImage timeImg;
        public GTextField timeLabel;
        public GImage bg1;
        public GRichTextField getNumLabel;

        public LeagueInfoNode()
        {
        }

        public static LeagueInfoNode CreateInstance()
        {
            return (LeagueInfoNode) UIPackage.CreateObject("LeagueUI", "LeagueInfoNode");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this.Awake();
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage) base.GetChildAt(0);
            this.leagueIcon = (GLabel) base.GetChildAt(1);
            this.label1 = (GTextField) base.GetChildAt(2);
            this.timeImg = (GImage) base.GetChildAt(3);
            this.timeLabel = (GTextField) base.GetChildAt(4);
            this.bg1 = (GImage) base.GetChildAt(5);
            this.getNumLabel = (GRichTextField) base.GetChildAt(6);
        }

        public override void Dispose()
        {
            this.OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            this._dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
            NotificationCenter.Default.Register("GetLeagueRankListNotification", this, delegate (NotificationMessage msg) {
                GameHTTP.HTTPMessage userInfo = msg.UserInfo as GameHTTP.HTTPMessage;
                if (userInfo.ErrorCode == 0)
                {
                    this.reload();
                }
            });
            this.reload();
            // A repeat count of 0 makes the timer run until it is removed. Until the first tick a
            // second later, timeLabel keeps its laid-out text.
            Timers.inst.Add(1f, 0, new TimerCallback(this.updateRemainingTime));
        }

        private void OnDestroy()
        {
            // The timer is removed before the formatter is disposed and nulled, so a tick cannot
            // reach a null formatter.
            Timers.inst.Remove(new TimerCallback(this.updateRemainingTime));
            this._dateTimeFormatter.Dispose();
            this._dateTimeFormatter = null;
            NotificationCenter.Default.RemoveRegister("GetLeagueRankListNotification", this, null);
        }

        private void reload()
        {
            LeagueConfig myLeagueData = ConfigHandler<LeagueDataHandler>.Instance.getMyLeagueData();
            LeagueIconNode node = this.leagueIcon as LeagueIconNode;
            node.icon = myLeagueData.ResourceUrl;
            // The last league has no promotion target, so it shows fixed text with no count.
            if (myLeagueData.IsLast)
            {
                this.getNumLabel.text = Common.LocalizedStringForKey("instantPromoteRulesForHighestLeague", true);
            }
            else
            {
                string transKey = Common.LocalizedStringForKey("GET {0}{1} TO DIRECTLY RANK UP OR STAY TOP UNITL SOASON ONDS TO RANK UP", true);
                // Argument {0} is the required HelicopterCount and {1} is the badge image, so the
                // count appears followed by the icon.
                this.getNumLabel.text = string.Format(transKey, myLeagueData.HelicopterCount, this._badgeIcon);
            }
            node.lvLabel.text = ObjectConvert.toString(myLeagueData.Level, null);
        }

        private void updateRemainingTime(object param = null)
        {
            // RemainingTime is read again on every tick, so the label follows the handler's value
            // without a reload.
            this.timeLabel.text = this._dateTimeFormatter.GetFormatString(ConfigHandler<LeagueDataHandler>.Instance.RemainingTime);
        }
    }
}

/*
 * Renders one row of the defence log: the attacker, the time since the fight, the cup and gold
 * change, the stars won, and a revenge button. reload must be given non-null data, since it reads
 * PlayerData without checking. The time formatter belongs to this row: it is created in
 * ConstructFromResource and disposed in Dispose. The fighting button posts
 * LeagueGotoDefenseLogBattle only after reload has set both a nonzero enemy id and a nonzero log
 * id.
 */
namespace LeagueUI
{
    using ButtonUI;
    using CommonUI;
    using FairyGUI;
    using FairyGUI.Utils;
    using GameLib.NotificationCenter;
    using System.Collections.Generic;
    using UIAssetPackage;
    using UIUtils;
    using UnityEngine;

    public class LeagueDefenseLogCellNode : GComponent
    {
        public const string URL = "ui://085xc59t9jbcp";
        private DateTimeFormatter _dateTimeFormatter;
        private LeagueDefenseData _leagueUserData;
        private int _enemyId;
        private int _logId;
        public int index;
        public Controller bgStatus;
        public Controller fightingStatus;
        public Controller status;
        public GLoader bg;
        public GLabel rankNameNode;
        public GButton avatarNode;
        public GTextField lvLabel;
        public GTextField timeLabel;
        public GTextField fightResult;
        public GButton fightingBtn;
        public LeagueObtainNode obtainNode;
        public GList starList;

        public LeagueDefenseLogCellNode()
        {
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // The formatter is created here rather than in ConstructFromXML, after the base
            // construction has bound fightingBtn.
            this._dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
            this.fightingBtn.onClick.Add(new EventCallback0(this.fightingBtnEvent));
            this._enemyId = 0;
            this._logId = 0;
        }

        public static LeagueDefenseLogCellNode CreateInstance()
        {
            return (LeagueDefenseLogCellNode) UIPackage.CreateObject("LeagueUI", "LeagueDefenseLogCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.bgStatus = base.GetControllerAt(0);
            this.fightingStatus = base.GetControllerAt(1);
            this.status = base.GetControllerAt(2);
            this.bg = (GLoader) base.GetChildAt(0);
            this.rankNameNode = (GLabel) base.GetChildAt(1);
            this.avatarNode = (GButton) base.GetChildAt(2);
            this.lvLabel = (GTextField) base.GetChildAt(3);
            this.timeLabel = (GTextField) base.GetChildAt(4);
            this.fightResult = (GTextField) base.GetChildAt(5);
            this.fightingBtn = (GButton) base.GetChildAt(6);
            this.obtainNode = (LeagueObtainNode) base.GetChildAt(7);
            this.starList = (GList) base.GetChildAt(8);
        }

        public override void Dispose()
        {
            // Removes the handler and frees the formatter before the base Dispose tears down the
            // children.
            this.fightingBtn.onClick.Remove(new EventCallback0(this.fightingBtnEvent));
            this._dateTimeFormatter.Dispose();
            this._dateTimeFormatter = null;
            base.Dispose();
        }

        private void fightingBtnEvent()
        {
            // Both ids stay 0 until reload, so clicks on a row that has not been loaded do
            // nothing.
            if ((this._enemyId != 0) && (this._logId != 0))
            {
                Dictionary<string, object> userInfo = new Dictionary<string, object> {
                    {
                        "enemyId",
                        this._enemyId
                    },
                    {
                        "logId",
                        this._logId
                    },
                    {
                        "enemyName",
                        this._leagueUserData.PlayerData.userName
                    }
                };
                NotificationCenter.Default.Post("LeagueGotoDefenseLogBattle", null, userInfo, false);
            }
        }

        public void reload(LeagueDefenseData leagueUserData, int length)
        {
            this._leagueUserData = leagueUserData;
            PlayerData playerData = this._leagueUserData.PlayerData;
            this._enemyId = playerData.userId;
            this._logId = this._leagueUserData.Id;
            ((AvatarNode) this.avatarNode).Reload(playerData, false);
            CommonNameNode commonNameNode = this.rankNameNode as CommonNameNode;
            string strTextState = !playerData.isFriend ? "none" : "friend";
            commonNameNode.reloadView(playerData.userName, strTextState);
            this.lvLabel.text = Common.LocalizedStringForKey("LV.", true) + playerData.userLevel;
            // Elapsed time is the server time minus the record time; for example 1000 minus 940
            // gives 60, which the formatter turns into text.
            int elapsed = NTPManger.Instance.time - this._leagueUserData.RecordTime;
            this.timeLabel.text = this._dateTimeFormatter.GetFormatString(elapsed);
            // A "+" is added only for a positive cup change, so 5 shows as "+5" and 0 gets no
            // sign.
            string cupSign = (this._leagueUserData.ChangeCup <= 0) ? string.Empty : "+";
            this.obtainNode.medalLabel.text = cupSign + ObjectConvert.toString(this._leagueUserData.ChangeCup, null);
            // Gold always gets a leading "-", whatever the sign of PlunderGold.
            this.obtainNode.goldLabel.text = "-" + ObjectConvert.toMPString(this._leagueUserData.PlunderGold);
            // Passing false here means the page name is used as returned; unlike the battle row,
            // no "Checked" variant is added.
            this.bgStatus.selectedPage = RankingCommon.judgmentCellNodeBg(this.index + 1, length, false);
            // One star item is shown for each victory.
            this.starList.numItems = this._leagueUserData.VictoryCount;
            this.status.selectedPage = !this._leagueUserData.CanRevenge ? "hideBattle" : "showBattle";
            string fightingPage = string.Empty;
            if (this._leagueUserData.IsVictory)
            {
                // With a VictoryCount of 3 the page is "fullWin". Below 3, a cup gain with
                // non-negative gold gives "win", and a zero cup change gives "revengeWin". Any
                // other victory, such as a cup loss, leaves the page as an empty string.
                if (((this._leagueUserData.PlunderGold >= 0L) && (this._leagueUserData.ChangeCup > 0)) && (this._leagueUserData.VictoryCount != 3))
                {
                    fightingPage = "win";
                }
                else if (this._leagueUserData.VictoryCount == 3)
                {
                    fightingPage = "fullWin";
                }
                else if (this._leagueUserData.ChangeCup == 0)
                {
                    fightingPage = "revengeWin";
                }
            }
            else
            {
                if (this._leagueUserData.NotInLeague)
                {
                    fightingPage = "losePromoted";
                }
                else
                {
                    fightingPage = "lose";
                }
                // Only on a loss is the button cast to RankFightingButton and its count set from
                // cached resource 4. fightingBtn must be that type, or the cast gives null and the
                // next line throws.
                RankFightingButton button = this.fightingBtn as RankFightingButton;
                button.countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}", true), DataHandler<ResourceDataHandler>.Instance.GetCacheData(4).ShowCount);
            }
            this.fightingStatus.selectedPage = fightingPage;
        }
    }
}

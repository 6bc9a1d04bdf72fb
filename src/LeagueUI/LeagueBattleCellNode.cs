/*
 * Renders one row of the league battle list. reload fills it from a LeagueUserData, or shows an
 * empty "nobody" slot ranked rankIndex when the data is null. It also keeps the row's user id,
 * which the battle button sends. Pressing battle always posts a guide-step notification, then
 * posts LeagueGotoMatchBattle only when an enemy id is set. Tapping the mask opens a web visit to
 * the player. The owner must set index before reload, because it picks the background page.
 */
namespace LeagueUI
{
    using ButtonUI;
    using CommonUI;
    using FairyGUI;
    using FairyGUI.Utils;
    using GameLib.NotificationCenter;
    using System;
    using System.Collections.Generic;
    using UIAssetPackage;
    using UIUtils;
    using UnityEngine;

    public class LeagueBattleCellNode : GComponent
    {
        public const string URL = "ui://085xc59tpg2om";
        private int _enemyId;
        public int index;
        private LeagueUserData _leagueUserData;
        public Controller bgStatus;
        public Controller status;
        public Controller rankStatus;
        public GLoader bg;
        public GLabel rankNameNode;
        public GTextField lvLabel;
        public GLoader rankIcon;
        public GTextField rankLabel;
        public GGroup topGroup;
        public LeagueBadgeNode badgeNode;
        public GTextField medalLabel;
        public GTextField goldLabel;
        public GLoader foodIcon;
        public GTextField foodLabel;
        public GGroup obtainGroup;
        public LeagueBattleButton battleButton;
        public GButton mask;
        public GButton avatarNode;
        public GLoader allianceIcon;
        public GTextField allianceName;

        public LeagueBattleCellNode()
        {
        }

        private void awake()
        {
            this.battleButton.onClick.Add(new EventCallback0(this.battleBtnEvent));
            // 0 is the "no enemy" value that battleBtnEvent checks before posting.
            this._enemyId = 0;
        }

        private void battleBtnEvent()
        {
            // Posted before the id check, so the guide step advances even on a row with no enemy.
            NotificationCenter.Default.Post("GuideStepLeagueBattleInNotification", null, null, false);
            if (this._enemyId != 0)
            {
                Dictionary<string, object> userInfo = new Dictionary<string, object> {
                    {
                        "enemyId",
                        this._enemyId
                    },
                    {
                        "enemyName",
                        this._leagueUserData.PlayerData.userName
                    }
                };
                // Listeners receive the enemy id as an int and the enemy name as a string, under
                // the keys "enemyId" and "enemyName".
                NotificationCenter.Default.Post("LeagueGotoMatchBattle", null, userInfo, false);
            }
        }

        public static LeagueBattleCellNode CreateInstance()
        {
            return (LeagueBattleCellNode) UIPackage.CreateObject("LeagueUI", "LeagueBattleCellNode");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this.awake();
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.bgStatus = base.GetControllerAt(0);
            this.status = base.GetControllerAt(1);
            this.rankStatus = base.GetControllerAt(2);
            // Controllers and children are taken by position in the package layout, so these
            // indexes must match it; 0x10 to 0x13 are children 16 to 19.
            this.bg = (GLoader) base.GetChildAt(0);
            this.rankNameNode = (GLabel) base.GetChildAt(1);
            this.lvLabel = (GTextField) base.GetChildAt(2);
            this.rankIcon = (GLoader) base.GetChildAt(3);
            this.rankLabel = (GTextField) base.GetChildAt(4);
            this.topGroup = (GGroup) base.GetChildAt(5);
            this.badgeNode = (LeagueBadgeNode) base.GetChildAt(6);
            this.medalLabel = (GTextField) base.GetChildAt(10);
            this.goldLabel = (GTextField) base.GetChildAt(12);
            this.foodIcon = (GLoader) base.GetChildAt(13);
            this.foodLabel = (GTextField) base.GetChildAt(14);
            this.obtainGroup = (GGroup) base.GetChildAt(15);
            this.battleButton = (LeagueBattleButton) base.GetChildAt(0x10);
            this.mask = (GButton) base.GetChildAt(0x11);
            this.avatarNode = (GButton) base.GetChildAt(0x12);
            this.allianceIcon = (GLoader) base.GetChildAt(0x13);
            this.allianceName = (GTextField) base.GetChildAt(20);
        }

        public bool getCanAttackStatus()
        {
            // Uses the same rule that reload applies to choose between the "showBattle" and
            // "hideBattle" pages.
            return ConfigHandler<LeagueDataHandler>.Instance.getCanAttackStatus(this._enemyId);
        }

        private void lookPlayerInfo()
        {
            DataHandler<UserDataHandler>.Instance.WebVisit(this._leagueUserData.PlayerData.userId);
        }

        public void reload(LeagueUserData leagueUserData, int length, int rankIndex = 0)
        {
            this._leagueUserData = leagueUserData;
            this.mask.onClick.Remove(new EventCallback0(this.lookPlayerInfo));
            if (this._leagueUserData != null)
            {
                // A handler is added on every reload with data. Any handler from an earlier
                // reload is removed first, so lookPlayerInfo is registered at most once.
                this.mask.onClick.Add(new EventCallback0(this.lookPlayerInfo));
            }
            // The background page is computed from the 1-based position and the list length. It is
            // assigned only at the end, so the own-row suffix below can be added first.
            string str = RankingCommon.judgmentCellNodeBg(this.index + 1, length, true);
            if (leagueUserData != null)
            {
                PlayerData playerData = leagueUserData.PlayerData;
                this._enemyId = playerData.userId;
                ((AvatarNode) this.avatarNode).Reload(playerData, playerData.vipLevel > 0);
                CommonNameNode commonNameNode = this.rankNameNode as CommonNameNode;
                string strTextState = !playerData.isFriend ? "none" : "friend";
                commonNameNode.reloadView(playerData.userName, strTextState);
                // The icon file name comes from the alliance symbol, for example symbol 3 gives
                // "AllianceIcon3.png", which is then resolved to a full path.
                string fullPath = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", playerData.symbol));
                this.allianceIcon.icon = fullPath;
                this.allianceName.text = playerData.allianceName;
                this.badgeNode.medalsCountLabel.text = ObjectConvert.toString(leagueUserData.Medal, null);
                this.lvLabel.text = Common.LocalizedStringForKey("LV.", true) + playerData.userLevel;
                this.rankLabel.text = ObjectConvert.toString(leagueUserData.Rank, null);
                this.rankStatus.selectedPage = RankingCommon.judgmentRankingIcon(leagueUserData.Rank);
                bool canAttack = ConfigHandler<LeagueDataHandler>.Instance.getCanAttackStatus(this._enemyId);
                // Battle rewards are filled only when attack is allowed; hidden rows keep whatever
                // reward text they showed before.
                this.status.selectedPage = !canAttack ? "hideBattle" : "showBattle";
                if (canAttack)
                {
                    string transKey = Common.LocalizedStringForKey("X{0}", true);
                    // The medal reward is always shown as one, using the localized "X{0}" pattern.
                    this.medalLabel.text = string.Format(transKey, 1);
                    this.goldLabel.text = string.Format(transKey, ObjectConvert.toMPString(leagueUserData.PlunderGold));
                    // The food reward is the first entry of the player's own league's first-win
                    // list, so that list must not be empty or indexing throws.
                    ObjectKeyCount count = ConfigHandler<LeagueDataHandler>.Instance.getMyLeagueData().FirstWinEnemyMaxReward[0];
                    ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(count.Key);
                    this.foodIcon.url = objectConfig.FullUrl;
                    this.foodLabel.text = string.Format(transKey, ObjectConvert.toMPString(count.Count));
                }
                if (leagueUserData.IsMySelf)
                {
                    // The player's own row uses the same background page name with "Checked"
                    // appended, so the controller needs a page with that combined name.
                    str = str + "Checked";
                }
            }
            else
            {
                // An empty slot shows the rank passed in, since there is no user data to read it
                // from.
                this.rankLabel.text = ObjectConvert.toString(rankIndex, null);
                this.rankStatus.selectedPage = RankingCommon.judgmentRankingIcon(rankIndex);
                this.status.selectedPage = "nobody";
            }
            this.bgStatus.selectedPage = str;
        }
    }
}

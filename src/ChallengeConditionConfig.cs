/*
 * Describes one condition step of a challenge. reloadData copies fields from a ChallengeCondConfig
 * and looks up the step's reward list, while ShowDesc builds a localized description whose format
 * arguments depend on Type. reloadData does not set Type or Desc, so the owner must assign them
 * first, as ChallengeConfig does. The built text is cached in _showDesc until ChangeLanguage
 * clears it.
 */
using System.Collections.Generic;

public class ChallengeConditionConfig
{
    public ChallengeCondConfig Config;

    public int ChallengeId;
    public string Type;

    public int ConditionId;
    public long Value;

    public int RewardId;
    public List<ObjectKeyCount> GetRewardList;

    public string Title;
    public string Desc;
    /// <summary>
    /// Cache for ShowDesc; null means the text is rebuilt on the next read.
    /// </summary>
    string _showDesc;

    public int Grade;
    public int OreId;
    public int LeagueId;
    public int Level;
    public int ChapterId;
    public int StageId;



    public ChallengeConditionConfig()
    {
    }

    /// <summary>
    /// ShowTitle is localized on every read, unlike ShowDesc, so it needs no reset on a language
    /// change.
    /// </summary>
    public string ShowTitle
    {
        get
        {
            return Common.LocalizedStringForKey(Title, true);
        }
    }

    public string ShowDesc
    {
        get
        {
            // Once built, the text is reused, so later changes to Grade, Value or other fields
            // show only after ChangeLanguage clears the cache.
            if (_showDesc != null)
            {
                return _showDesc;
            }

            // Each branch fills Desc's placeholders in its own order. With Grade 3,
            // equipmentGradeMaxLevel puts an image tag ending StarIcon3 into {0}, while the
            // foreman grade types put the formatted Value in {0} and the star in {1}.
            if (Type == "promoteLeague")
            {
                LeagueConfig leagueConfig = ConfigHandler<LeagueDataHandler>.Instance.getLeagueData(LeagueId);
                _showDesc = string.Format(Common.LocalizedStringForKey(Desc, true), Common.LocalizedStringForKey(leagueConfig.LeageueName, true), leagueConfig.Level);
            }
            else if (Type == "equipmentGradeMaxLevel")
            {
                string starText = string.Format("<img src='ui://CommonUI/StarIcon{0}'/>", Grade);
                _showDesc = string.Format(Common.LocalizedStringForKey(Desc, true), starText);
            }
            else if (Type == "collectOreCount")
            {
                string oreIcon = string.Format("<img src='ui://OreIconUI/OreDropIcon{0}' width='74' height='74'/>", OreId);
                _showDesc = string.Format(Common.LocalizedStringForKey(Desc, true), oreIcon, Value.toMPString());
            }
            else if (Type == "foremanGradeMaxLevelCount")
            {
                string starText = string.Format("<img src='ui://CommonUI/StarIcon{0}'/>", Grade);
                _showDesc = string.Format(Common.LocalizedStringForKey(Desc, true), Value.toMPString(), starText);
            }
            else if (Type == "foremanGradeCount")
            {
                string starText = string.Format("<img src='ui://CommonUI/StarIcon{0}'/>", Grade);
                _showDesc = string.Format(Common.LocalizedStringForKey(Desc, true), Value.toMPString(), starText);
            }
            else if (Type == "foremanGradeAndLevelCount")
            {
                string starText = string.Format("<img src='ui://CommonUI/StarIcon{0}'/>", Grade);
                _showDesc = string.Format(Common.LocalizedStringForKey(Desc, true), Value.toMPString(), starText, Level);
            }
            else if (Type == "passChapterAndStage")
            {
                // Chapter and stage names come from PveDataHandler lookups by ChapterId and
                // StageId and are localized before insertion.
                PveConfig chapterConfig = DataHandler<PveDataHandler>.Instance.getChapterData(ChapterId);
                PveStageListData stageConfig = DataHandler<PveDataHandler>.Instance.getStageData(StageId);
                _showDesc = string.Format(Common.LocalizedStringForKey(Desc, true), Common.LocalizedStringForKey(chapterConfig.ChapterName, true),Common.LocalizedStringForKey(stageConfig.Name, true));
            }
            else
            {
                // Any other Type passes only the formatted Value as its single argument.
                _showDesc = string.Format(Common.LocalizedStringForKey(Desc, true), Value.toMPString());
            }
            return _showDesc;
        }
    }

    public void reloadData(ChallengeCondConfig config)
    {
        this.Config = config;
        this.ConditionId = Config.Id;
        this.Title = Config.Title;
        this.Value = Config.Value;
        this.RewardId = Config.RewardId;

        this.Grade = Config.Grade;
        this.OreId = Config.OreId;
        this.LeagueId = Config.LeagueId;
        this.Level = Config.Level;
        this.ChapterId = Config.ChapterId;
        this.StageId = Config.StageId;

        // The reward list is resolved once here from RewardId, so it reflects reward data as
        // loaded at this moment.
        this.GetRewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(this.RewardId);
    }

    public void ChangeLanguage()
    {
        _showDesc = null;
    }
}

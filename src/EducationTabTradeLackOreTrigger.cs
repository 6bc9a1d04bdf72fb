/*
 * Decides whether the guide should point out that a ready trade order lacks an ore which an
 * activated manto produces. Three notifications, a completed trade, a tab change and returning
 * home, each call CheckCanOperation and then record in the guide's ExtraData whether the check
 * came from a completed trade. CheckTrigger requires the education node with no popup, the
 * configured tab or "anything", the trade node in "order" mode and guide 13 or guide 7 complete
 * before it scans the trades.
 */
using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;

public class EducationTabTradeLackOreTrigger : GuideTrigger
{
    private const string EducationTabTradeLackOreTriggerKey = "EducationTabTradeLackOreTrigger";

    /// <summary>
    /// ExtraData key that the handlers set to true after a completed trade and to false after the
    /// other two notifications.
    /// </summary>
    public const string TriggerByCompleteTrade = "triggerByCompleteTrade";

    public EducationTabTradeLackOreTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "CompleteTradeResult",
            EducationTabTradeLackOreTriggerKey,
            CompleteTradeResultEvent);

        NotificationCenter.Default.Register(
            "EducationTabChangeNotification",
            EducationTabTradeLackOreTriggerKey,
            TabChangeEvent);

        NotificationCenter.Default.Register(
            "BackHomeGuideCheckNotification",
            EducationTabTradeLackOreTriggerKey,
            OnHideEvent);
    }

    private void CompleteTradeResultEvent(NotificationMessage msg)
    {
        HTTPMessage httpMsg = msg.UserInfo as HTTPMessage;

        // Only successful trade responses lead to a check.
        if (httpMsg.ErrorCode != ServerErrorCode.SUCCESS)
            return;

        // Nothing happens when the config has no extra data, so the flag is only written into a
        // dictionary that already holds entries; once Triggered is true, later events neither
        // recheck nor overwrite the flag.
        if (GuideConfig == null || DictionaryConvert.isEmpty(GuideConfig.ExtraData))
            return;
        if (Triggered)
            return;

        CheckCanOperation();

        // Written after the check, marking this run as caused by a completed trade.
        GuideConfig.ExtraData[TriggerByCompleteTrade] = true;
    }

    private void TabChangeEvent(NotificationMessage msg)
    {
        if (GuideConfig == null || DictionaryConvert.isEmpty(GuideConfig.ExtraData))
            return;
        if (Triggered)
            return;

        CheckCanOperation();

        // A tab change marks the run as not caused by a trade.
        GuideConfig.ExtraData[TriggerByCompleteTrade] = false;
    }

    /// <summary>
    /// Runs on the back-home notification and, like a tab change, marks the run as not caused by a
    /// trade.
    /// </summary>
    private void OnHideEvent(NotificationMessage msg)
    {
        if (GuideConfig == null || DictionaryConvert.isEmpty(GuideConfig.ExtraData))
            return;
        if (Triggered)
            return;

        CheckCanOperation();

        GuideConfig.ExtraData[TriggerByCompleteTrade] = false;
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister(
            "CompleteTradeResult",
            EducationTabTradeLackOreTriggerKey,
            CompleteTradeResultEvent);

        NotificationCenter.Default.RemoveRegister(
            "EducationTabChangeNotification",
            EducationTabTradeLackOreTriggerKey,
            TabChangeEvent);

        NotificationCenter.Default.RemoveRegister(
            "BackHomeGuideCheckNotification",
            EducationTabTradeLackOreTriggerKey,
            OnHideEvent);
    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
            return;

        if (SingletonData<PopupManager>.Instance.GetTopWindow() != null)
            return;

        bool tabSelected = false;

        string tabName = GuideConfig.Trigger.TabName;

        if (tabName == "anything")
        {
            tabSelected = true;
        }
        else
        {
            tabSelected = EducationUI.EducationNode.educationNode.page.selectedPage == tabName;
        }

        if (!tabSelected)
            return;

        if (EducationUI.EducationNode.educationNode.tradeNode.type != "order")
            return;

        // Either guide being complete is enough; the check stops only when both are incomplete.
        bool complete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(13);
        bool complete2 = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(7);

        if (!complete && !complete2)
            return;

        List<TradeData> readyTradeDatas = DataHandler<TradeDataHandler>.Instance.GetReadyTradeDatas(null, true);
        foreach (TradeData data in readyTradeDatas)
        {
            if (ObjectConvert.isNull(data.RequestList))
                continue;
            // A trade whose request list cannot be covered by current stock is checked item by
            // item for ores.
            ServerErrorCode code = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(data.RequestList);

            if (code != ServerErrorCode.SUCCESS)
            {
                foreach (ObjectKeyCount item in data.RequestList)
                {
                    ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(item.Key);

                    // Only items whose object config type is "ore" are looked up by Fid and
                    // compared against the ore each activated manto produces.
                    if (config != null && config.Type == "ore")
                    {
                        OreData oreData = DataHandler<OreDataHandler>.Instance.GetCacheData(config.Fid);

                        MantoData mantoData = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas.Find(delegate (MantoData x)
                        {
                            return x.productOreData.id == oreData.id;
                        });

                        if (mantoData != null)
                        {
                            Triggered = true;
                            // This break leaves only the item loop; the outer loop goes on, but
                            // nothing resets Triggered, so one match is enough.
                            break;
                        }
                    }
                }
            }
        }
    }
}

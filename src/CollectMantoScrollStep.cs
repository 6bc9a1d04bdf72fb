/*
 * Searches the activated mantos, in ActivatedMantoDatas order, for the first one whose ore output
 * can feed a ready trade. It then stores that manto's id under "mantoId" and scrolls the manto to
 * the centre of the list for the steps that follow. A manto qualifies if it has a product ore with
 * a non-empty key and a positive summed product count on its ore line. At least one completable
 * trade must also request that ore key with a positive lack count. If no manto qualifies, the step
 * calls StepEnd instead.
 */
using System.Collections.Generic;

public class CollectMantoScrollStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        MantoData guideCollectManto = null;
        List<MantoData> mantoDatas = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas;
        List<TradeData> trades = DataHandler<TradeDataHandler>.Instance.GetReadyTradeDatas(null, true);
        foreach (var mantoData in mantoDatas)
        {
            var productOre = mantoData.productOreData;
            if (productOre == null)
            {
                continue;
            }
            // Only display lines whose ConfigId equals oreLine are summed. For example, lines of 3
            // and 5 on oreLine plus a line of 7 on another line give a total of 8.
            long totalCount = 0;
            var targetOreKey = mantoData.productOreData.GetObjectData.Key;
            if (string.IsNullOrEmpty(targetOreKey))
            {
                continue;
            }
            foreach (var productLine in mantoData.displayProductLineDatas)
            {
                if (productLine.ConfigId != mantoData.oreLine)
                {
                    continue;
                }
                totalCount += productLine.ProductCount;
            }
            if (totalCount == 0)
            {
                continue;
            }
            ObjectConfig inConfig = null;
            foreach (var trade in trades)
            {
                // A trade that cannot be completed right now is skipped, even if it requests this
                // ore.
                if (trade.CanCompelte != ServerErrorCode.NO_ERROR)
                {
                    continue;
                }
                var resourceObjectList = trade.RequestList;
                foreach (var objectData in resourceObjectList)
                {
                    var subResourceConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectData.Key);
                    if (subResourceConfig.Key == targetOreKey && subResourceConfig.numerableInst.GetLackCount(objectData.Count) > 0)
                    {
                        inConfig = subResourceConfig;
                        // This break leaves only the request loop, so later trades are still
                        // scanned; any later match also has the target key.
                        break;
                    }
                }
            }
            if (inConfig != null)
            {
                guideCollectManto = mantoData;
                break;
            }
        }
        if (guideCollectManto == null)
        {
            StepEnd();
            return;
        }
        GuideConfig.ClearExtraData();
        GuideConfig.ExtraData["mantoId"] = guideCollectManto.id;
        EducationUI.MantoNode node = EducationUI.EducationNode.educationNode.GetChildByTabPage("manto") as EducationUI.MantoNode;
        _mainList = node.list;
        ForbiddenTouchEffect(_mainList);
        node.ScrollToCentre(guideCollectManto.id, ScrollToCentreEvent);
    }

    private void ScrollToCentreEvent()
    {
        if (_isDestroyed)
        {
            return;
        }
        StepComplete();
    }
}

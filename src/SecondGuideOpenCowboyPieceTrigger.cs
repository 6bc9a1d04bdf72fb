/*
 * Guide trigger rechecked when the second piece reward is shown. It scans the cowboy pieces for
 * the first one that can be composed with current gold, stores that piece's id in the guide
 * config's ExtraData under pieceId, and sets Triggered.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class SecondGuideOpenCowboyPieceTrigger : GuideTrigger
{
    private const string CheckGuideOpenCowboyPieceTriggerKey = "CheckGuideOpenCowboyPieceTrigger";

    public SecondGuideOpenCowboyPieceTrigger()
    {
        NotificationCenter.Default.Register("GuideStepSecondPieceRewardShowNotification", CheckGuideOpenCowboyPieceTriggerKey, OnShowEvent);

    }

    void OnShowEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("GuideStepSecondPieceRewardShowNotification", CheckGuideOpenCowboyPieceTriggerKey, OnShowEvent);
    }


    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if(EducationUI.EducationNode.educationNode == null)
        {
            return;
        }
        List<CowboyPieceData> pieceDatas = DataHandler<CowboyPieceDataHandler>.Instance.getCowboyPieceDatas();
        ResourceData goldData = DataHandler<ResourceDataHandler>.Instance.GetCacheData((int)ObjectTypeConst.Gold);
        bool needTrigger = false;
        int pieceId = 0;

        foreach (CowboyPieceData pieceData in pieceDatas)
        {
            // The first match wins. A piece needs CanCompose, and gold ShowCount at or above
            // NeedGold; e.g. 500 gold covers a NeedGold of 500 but not 501.
            if (pieceData.CanCompose && goldData.ShowCount >= pieceData.NeedGold)
            {
                needTrigger = true;
                pieceId = pieceData.Id;

                break;
            }
        }

        if(needTrigger == false || pieceId == 0)
        {
            return;
        }

        // ExtraData is cleared first so that only pieceId remains; a piece id of 0 never gets this
        // far.
        this.GuideConfig.ExtraData.Clear();
        this.GuideConfig.ExtraData["pieceId"] = pieceId;
        Triggered = true;
    }
}

/*
 * Decides whether to point the player at a composable cowboy piece while OrdersChestRewardWindow
 * is the top popup, checking after each piece reward show notification. It scans the piece list
 * for the first entry that can be composed and whose NeedGold the cached resource 1 covers. It
 * then stores that piece's id in the guide config's ExtraData for the guide to read.
 */
using GameLib.NotificationCenter;

public class CheckGuideOpenCowboyPieceTrigger : GuideTrigger
{
    private const string CheckGuideOpenCowboyPieceTriggerKey = "CheckGuideOpenCowboyPieceTrigger";

    public CheckGuideOpenCowboyPieceTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideStepPieceRewardShowNotification",
                    CheckGuideOpenCowboyPieceTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
    }
    private void OnShowEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideStepPieceRewardShowNotification",
                CheckGuideOpenCowboyPieceTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // The as cast yields null for any other top window, so only this window type passes.
        var topWindow = PopupManager.Instance.GetTopWindow() as OrdersChestRewardWindow;
        if (ObjectConvert.isNull(topWindow))
        {
            return;
        }
        var cowboyPieceDatas = DataHandler<CowboyPieceDataHandler>.Instance.getCowboyPieceDatas();
        var goldData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1);
        var haveShowPiece = false;
        var pieceId = 0;
        // The loop stops at the first match in list order. For example, with NeedGold 500 then 200
        // and ShowCount 300, both composable, the second piece is chosen.
        foreach (var data in cowboyPieceDatas)
        {
            if (data.CanCompose && goldData.ShowCount >= data.NeedGold)
            {
                haveShowPiece = true;
                pieceId = data.Id;
                break;
            }
        }
        if (haveShowPiece == false)
        {
            return;
        }
        // A match whose Id is 0 is treated the same as no match.
        if (pieceId == 0)
        {
            return;
        }
        
        // Clearing first leaves pieceId as the only ExtraData entry.
        this.GuideConfig.ExtraData.Clear();
        this.GuideConfig.ExtraData["pieceId"] = pieceId;
        this.Triggered = true;
    }
}

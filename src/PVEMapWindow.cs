/*
 * Chapter map popup. On open it plays the map unlock animation and keeps the app from quitting
 * until that animation's duration has passed. Clicking a locked chapter shows an alert. Clicking
 * the player's current chapter posts notifications to show that chapter's current stage battle,
 * hide the adventure map and reload the battle entry, and then closes the map.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

using DG.Tweening;

using GameLib.NotificationCenter;

public class PVEMapWindow : PopupWindow<PVEUI.PVEMapNode>
{
    //资源加载源
    BaseUISource _uiSource;

    public PVEMapWindow():base()
    {
        _uiSource = new BaseUISource(true, new string[] { "PVEUI", "PVEMapUI" });
        AddUISource(_uiSource);

        PackageName = "PVEUI";
        ResourceName = "PVEMapNode";
    }

	protected override void OnInit()
	{
		base.OnInit();
        CanAppQuit          = false;
        // These override the base defaults. The base OnShown later clears ProhibitAppQuit, but
        // CanQuit still returns false until the delay sequence sets CanAppQuit to true.
        ProhibitAppQuit     = true;
        _mainNode.list.onClickItem.Add (unlockClickEvent);

        // 解锁动画 1.某一章解锁 2.多章解锁
     
        float hideTime = _mainNode.playMapUnlockEvent();

        Sequence delaySequence = FairyGUIAction.CreateSequence(this);

        // hideTime is the unlock animation length returned by the node. Quitting is allowed only
        // after that many seconds.
        delaySequence.AppendInterval(hideTime).OnComplete(() =>
            {
                CanAppQuit = true;
                ProhibitAppQuit = false;
            });
            
	}
    //点击解锁事件
    private void unlockClickEvent(EventContext eventContext)
    {
        PVEUI.PVEMapCellNode mapCellNode = eventContext.data as PVEUI.PVEMapCellNode;
        // Cells without chapter data ignore clicks.
        if(mapCellNode.pveData==null)
            return;
        PveDataHandler pveDataHandler = DataHandler<PveDataHandler>.Instance;
        if(!pveDataHandler.checkChapterIsUnlock(mapCellNode.pveData.ChapterId))
        {
            string titleStr = Common.LocalizedStringForKey(mapCellNode.pveData.ChapterName);
            string textStr = Common.LocalizedStringForKey("chapterTips");
            CommonUI.AlertSurePopupWindow unlockCahperNoneEnough = new CommonUI.AlertSurePopupWindow(titleStr,textStr, "sure", true);

            SingletonData<PopupManager>.Instance.ShowWindow(unlockCahperNoneEnough);
            return;
        }
        PveData pveData = pveDataHandler.PveUserData;
        // Unlocked chapters other than the player's current chapter do nothing when clicked.
        if(pveData.ChapterId!=mapCellNode.pveData.ChapterId)
            return;
        // The stage data sent with showBattleNotification is the player's saved current stage, not
        // one picked from the cell.
        PveStageListData stageData = pveDataHandler.getStageData(pveData.StageId);

        GameLib.NotificationCenter.NotificationCenter.Default.Post("showBattleNotification",null,stageData);
        GameLib.NotificationCenter.NotificationCenter.Default.Post("hideAdventureMapNotification",null,null);
        NotificationCenter.Default.Post("reloadBattleEnterNotification",null,null);
       
        CloseBtnEvent();
    }

    public override void Dispose ()
    {
        _uiSource.RemovePackage ();
        base.Dispose ();
    }
}

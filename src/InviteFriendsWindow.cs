/*
 * Invite-friends popup that lists reward items fetched in OnInit and redraws them whenever
 * InviteFriendsDataReloadAll is posted. The bottom node shows a share page while a code reward is
 * available and plays a success animation through successfulEvent.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using GameUISource;
using CommonUI;
using GameLib.NotificationCenter;

public class InviteFriendsWindow : PopupWindow<InviteFriendsUI.InviteNode> {
    private BaseUISource _uiSource;
    private List<InviteFriendsItemData> _itemDatas;
    private string _statusType;
    public InviteFriendsWindow(string statusTitle) 
    {
        _statusType = statusTitle;
        _uiSource = new BaseUISource (true, "InviteFriendsUI");
        this.AddUISource (_uiSource);
        this.PackageName = "InviteFriendsUI";
        this.ResourceName = "InviteNode"; 
    }

    protected override void OnInit() {
        base.OnInit ();
        _itemDatas = DataHandler<InviteFriendsDataHandler>.Instance.getInviteFriendsItemData();
        _mainNode.rewardList.itemRenderer = this.itemRenderer;
        _mainNode.downNode.successfulEvent = this.successfulEvent;
        _mainNode.downNode.StatusType = _statusType;

        NotificationCenter.Default.Register("InviteFriendsDataReloadAll", this, (NotificationMessage msg)=>
        {
            this.reload();
        });
        
        reload();
    
    }

    void reload()
    {
        // Dropping to zero first discards the current cells, so every row is rendered again from
        // _itemDatas. The list itself is the one fetched in OnInit and is not fetched again.
        _mainNode.rewardList.numItems = 0;
        _mainNode.rewardList.numItems = _itemDatas.Count;
        _mainNode.downNode.status.selectedPage = DataHandler<InviteFriendsDataHandler>.Instance.GetCodeReward? "share" : "none";
    }

    public override void Dispose() {
        NotificationCenter.Default.RemoveRegister("InviteFriendsDataReloadAll", this);

        _uiSource.RemovePackage ();
        base.Dispose();
    }

    void itemRenderer(int index,object obj)
    {
        var cell =  obj as InviteFriendsUI.InviteCellNode;
        // The index comes from the list and stays below the _itemDatas.Count set in reload.
        cell.reload(_itemDatas[index]);

    }

    void successfulEvent()
    {

        var confirmNode =  _mainNode.confirmNode as CommonUI.ConfirmAniNode;
        confirmNode.playAni(Common.LocalizedStringForKey("shareSuccessfully"),confirmNode.y);
    }
}

/*
 * Shows one mileage reward row: its reward items, a gold progress bar capped at the row's target,
 * a description, and a claim button whose look follows the row's lock and claim state.
 * ConstructFromXML binds the children by index. ConstructFromResource then runs Awake to hook up
 * the list renderer, the button and the claim-response notification, and Reload fills everything
 * from a MileageRewardClaimData. A tap sends the claim request and disables the button; the shared
 * response is matched back to this row by manto and claim id before the row animates and redraws.
 */
using System;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using System.Collections.Generic;

namespace MantoRewardUI
{
public class MantoRewardCellNode : GComponent
{
    private MileageRewardClaimData _data;
    private List<ObjectKeyCount> _rewardList;
    private const string GoldIcon = "<img src='ui://CommonUI/Raid_GoldIcon' width='80' height='80'/>";

    public Controller status;
    public GImage bg;
    public GList list;
    public MantoRewardDescNode descNode;
    public MantoRewardProgressBar barNode;
    public MantoRewardBtn getBtn;
    public GImage blackBg;
    public const string URL = "ui://m035lfwasgs13";

    public MantoRewardCellNode()
    {
    }

    public override void ConstructFromResource()
    {
        base.ConstructFromResource();
        Awake();
    }

    public override void Dispose()
    {
        OnDestroy();
        base.Dispose();
    }

    private void Awake() {
        list.itemRenderer = ItemRenderEvent;
        getBtn.onClick.Add(GetBtnEvent);
        // Every cell registers under this same name with itself as owner. The handler therefore
        // compares the request's mantoId and claimId with this row's data, and ignores responses
        // for other rows or ones that arrive before Reload has set _data.
        GameLib.NotificationCenter.NotificationCenter.Default.Register("MantoGetMileageReward", this, (msg) => {
            var request = msg.Source as GameHTTP.WebSocketRequest;
            var message = msg.UserInfo as GameHTTP.HTTPMessage;
            if (request != null && _data != null)
            {
                int mantoId = DictionaryConvert.intValue(request.Params, "mantoId");
                int claimId = DictionaryConvert.intValue(request.Params, "claimId");
                if (mantoId == _data.MantoId && claimId == _data.Id)
                {
                    if (message.ErrorCode == 0)
                    {
                        playGetRewardAni();
                        Reload(_data);
                    }
                    // The button is re-enabled on any response for this row, so an error code
                    // leaves it usable for another claim.
                    getBtn.touchable = true;
                }
            }
        });
        
    }

    private void OnDestroy()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("MantoGetMileageReward", this, null);
    }

    public void Reload(MileageRewardClaimData data) {
        _data = data;
        _rewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(_data.Config.RewardId);
        // Dropping to zero first clears the existing children before the list is rebuilt at the
        // new count, so each item is rendered again from the fresh _rewardList.
        list.numItems = 0;
        list.numItems = _rewardList.Count;
        list.ResizeToFit(_rewardList.Count);
        // The shown amount is capped at the target. With MaxGold 1500 and Config.Gold 1000 the bar
        // reads 1000/1000 at 100; MaxGold 250 gives 250/1000 at 25.
        long curGold = _data.MaxGold;
        if (_data.MaxGold >= _data.Config.Gold) {
            curGold = _data.Config.Gold;
        }
        barNode.progressBar.value = (double)curGold / _data.Config.Gold * 100;
        barNode.countLabel.text = string.Format("{0}/{1}", curGold.toMPString(), _data.Config.Gold.toMPString());
        string desc = string.Format(Common.LocalizedStringForKey("Own {0} {1} at layer {2}"), GoldIcon, _data.Config.Gold.toMPString(), _data.MantoId);
        descNode.descLabelNode.SetDesc(desc);
        // Branches are tested in order, so a row that is not unlocked shows lock even if Claimed
        // is set. Only an unlocked, unclaimed row can offer claim, and only once Completed is
        // true.
        if (_data.Unlocked && !_data.Claimed) {
            status.selectedPage = "unlock";
            getBtn.status.selectedPage = (_data.Completed) ? "claim" : "unClaim";  
        } else if(!_data.Unlocked) {
            status.selectedPage ="lock";
            getBtn.status.selectedPage = "unClaim";
        } else if(_data.Claimed) {
            status.selectedPage = "claimed";
            getBtn.status.selectedPage = "claimed";
        }
    }

    void ItemRenderEvent(int index, GObject obj) {
        var node = obj as CommonUI.ObjectIconNode4;
        var data = _rewardList.objectValue(index);
        node.reload(data);
    }

    void GetBtnEvent() {
        // Checking touchable blocks repeat taps while a request for this row is still waiting for
        // its notification.
        if (_data == null || !_data.Completed || _data.Claimed || !_data.Unlocked || !getBtn.touchable) return;
        getBtn.touchable = false;
        DataHandler<MantoDataHandler>.Instance.WebGetMileageReward(_data.MantoId, _data.Id);
    }

    void playGetRewardAni() {
        if (_rewardList.Count > 0) {
            // Rewards fly from the top centre of the list, converted to root coordinates.
            var startPosition = LocalToRoot(new Vector2(this.list.x + this.list.width / 2, this.list.y), this.root);
            GlobalController.Instance.CollectObjectsAnimation(_rewardList, startPosition, this.size);
        }
    }

    public static MantoRewardCellNode CreateInstance()
    {
        return (MantoRewardCellNode)UIPackage.CreateObject("MantoRewardUI", "MantoRewardCellNode");
    }

    public override void ConstructFromXML(XML xml)
    {
        base.ConstructFromXML(xml);

        status = GetControllerAt(0);
        bg = (GImage)GetChildAt(0);
        list = (GList)GetChildAt(1);
        descNode = (MantoRewardDescNode)GetChildAt(2);
        barNode = (MantoRewardProgressBar)GetChildAt(3);
        getBtn = (MantoRewardBtn)GetChildAt(4);
        blackBg = (GImage)GetChildAt(5);
    }
}
}

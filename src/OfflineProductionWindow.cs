/*
 * Shows what the player earned while offline. OnInit creates a duration formatter, wires the grab
 * button, calls Reload, and subscribes to "GetOfflineRewardResult" to set hasViewAds when the
 * server reports success. Reload picks a content page from two checks, whether any PVE idle reward
 * count is positive and whether gold is positive, then fills the offline time label. It also plays
 * the show-button animation during the first few openings, counted in user defaults. Grabbing
 * hides the window, plays reward fly-out animations and closes when the last one ends. Closing may
 * flag the decoration gift pack popup once. Dispose unregisters the subscription and releases the
 * formatter.
 */
using FairyGUI;
using OfflineRewardUI;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class OfflineProductionWindow : PopupWindow<OfflineRewardNode>
{
    /// <summary>
    /// User-defaults key that counts how many times this window has opened.
    /// </summary>
    public const string OfflineProductWindowOpenCount = "OfflineProductWindowOpenCount";
    /// <summary>
    /// Number of openings during which the show-button animation plays.
    /// </summary>
    public const int OfflineProductButtonShowCount = 3;

    private OfflineProductionData _offlineData;
    private bool _haveAdventureReward;
    private DateTimeFormatter _dateTimeFormatter;
    private BaseUISource _uiSource;

    public OfflineProductionWindow() {
        _uiSource = new BaseUISource(true, "OfflineRewardUI", "PVEMapUI");
        AddUISource(_uiSource);
        
        PackageName = "OfflineRewardUI";
        ResourceName = "OfflineRewardNode";
    }

    public override void Dispose() {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GetOfflineRewardResult", this);
        _uiSource.RemovePackage();
        // The formatter is created in OnInit, so this teardown expects OnInit to have run.
        _dateTimeFormatter.Dispose();
        _dateTimeFormatter = null;
        base.Dispose();
    }

    protected override void OnInit() {
        base.OnInit();
        CanAppQuit = false;
        _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
        _dateTimeFormatter.FormatString = Common.LocalizedStringForKey("OFFLINE TIME: {0}");
        _mainNode.grabButton.onClick.Add(GrabBtnEvent);
        Reload();
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GetOfflineRewardResult", this, (GameLib.NotificationCenter.NotificationMessage msg) => {
            GameHTTP.HTTPMessage httpMsg = msg.UserInfo as GameHTTP.HTTPMessage;
            // Only an error code of 0 marks the offline data as having viewed the ad. Any other
            // code leaves the flag unchanged.
            if (httpMsg.ErrorCode == 0)
            {
                _offlineData.hasViewAds = true;
            }
        });
    }

    protected override void CloseAndDispose() {
        // This user-defaults flag makes the decoration gift pack popup be requested at most once.
        string key = "hasPopupDecorationGiftPackWindow";
        bool hasPopupDecorationGiftPackWindow = Common.BoolFromUserDefaults(key);
        if (!hasPopupDecorationGiftPackWindow)
        {
            // Only the first limited decoration pack is checked, and only if its gift-pack system
            // is unlocked. Otherwise the flag stays unset and the check repeats on the next close.
            List<GiftPackData> filterList = DataHandler<GiftPackDataHandler>.Instance.GetLimitPackByType("decoration");
            if (filterList.Count != 0)
            {
                GiftPackData giftPackData = filterList[0];

                if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("giftPack", ObjectConvert.toString( giftPackData.Id) ))
                {
                    SingletonData<PopupManager>.Instance.HasToPopupDecorationGiftPackWindow = true;
                    Common.SetBoolToUserDefaults(true, key);
                }
            }
        }

        base.CloseAndDispose();
    }

    private void Reload() {
        _offlineData = DataHandler<UserDataHandler>.Instance.offlineData;
        // The flag is reset before the scan. The loop stops at the first positive count.
        _haveAdventureReward = false;
        List<ObjectKeyCount> keyCounts = DataHandler<UserDataHandler>.Instance.offlineData.pveIdleRewards;
        foreach (ObjectKeyCount keyCount in keyCounts) {
            if(keyCount.Count > 0) {
                _haveAdventureReward = true;
                break;
            }
        }
        // Page choice, for example: adventure rewards with gold of 5 gives "all"; adventure
        // rewards with gold of 0 gives "adventrue"; no adventure reward gives "decoration", even
        // when gold is 0.
        if (_haveAdventureReward && _offlineData.goldCount > 0) {
            _mainNode.contentNode.status.selectedPage = "all";
            _mainNode.contentNode.pveRewardNode.Reload();
            _mainNode.contentNode.miningRewardNode.Reload();
        } else if (_haveAdventureReward) {
            _mainNode.contentNode.status.selectedPage = "adventrue";
            _mainNode.contentNode.pveRewardNode.Reload();
        } else {
            _mainNode.contentNode.status.selectedPage = "decoration";
            _mainNode.contentNode.miningRewardNode.Reload();
        }
        _mainNode.descNode.timeLabel.text = _dateTimeFormatter.GetFormatString(_offlineData.time);

        int count = Common.IntegerFromUserDefaults(OfflineProductWindowOpenCount);
        // The animation plays and the count is stored as count + 1 while the count is below 3. For
        // example, stored values 0, 1 and 2 play it, and from 3 on it stops.
        if( count < OfflineProductButtonShowCount )
        {
            mainNode.showButton.Play();
            Common.SetIntegerToUserDefaults( count + 1, OfflineProductWindowOpenCount);
        }

        var rewards = DataHandler<UserDataHandler>.Instance.offlineData.pveIdleRewards;
        // Find matches on the key only, so an "resourceExp" entry refreshes the status UI even
        // when its count is 0. Find returns null when there is no such entry.
        var exp = rewards.Find(x => x.Key == "resourceExp");
        if (exp != null)
        {
            
            EducationUI.EducationNode.educationNode.statusNode.ReloadUI();
        }
    }

    private void GrabBtnEvent() {
        // The window is hidden and the modal dimming cleared first, so the fly-out animations play
        // over the main screen.
        visible = false;
        GRoot.inst.modalLayer.alpha = 0;
        if (_haveAdventureReward) {
            ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("food", 1);

            // Ten food animations are started. Only the tenth gets the completion callback, so the
            // window closes after the last of them.
            for (int i = 0; i < 10; i++) {
                if(i == 9) {
                    EducationUI.EducationNode.educationNode.BuyObjectAnimation(_mainNode.aniGraph, config, .75f, .5f, false, () => {
                        CloseBtnEvent();
                    });                    
                }
                else {
                    EducationUI.EducationNode.educationNode.BuyObjectAnimation(_mainNode.aniGraph, config, .75f, .5f);
                }
            }
            List<ObjectKeyCount> keyCounts = DataHandler<UserDataHandler>.Instance.offlineData.pveIdleRewards;
            var exp = keyCounts.Find(x => x.Key == "resourceExp");
            if (exp != null)
            {
                ObjectConfig resourceConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resource", 3);
                // Both points are converted into the education node's coordinate space, so the
                // experience flies from the animation anchor to the level badge.
                Vector2 startPos = this.TransformPoint(_mainNode.aniGraph.xy, EducationUI.EducationNode.educationNode);
                Vector2 toPos = EducationUI.EducationNode.educationNode.statusNode.userAvatar.lvBackground.TransformPoint(Vector2.zero, EducationUI.EducationNode.educationNode);
                EducationUI.EducationNode.educationNode.TradeRewardAnimation(startPos, toPos, resourceConfig, 10);

                SingletonData<PopupManager>.Instance.AddAnimation(AnimationOption.ExpIncrease);
            }
        }
        
        ObjectConfig goldConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resourceGold");
        Vector2 goldStartPos = this.TransformPoint(_mainNode.aniGraph.xy, EducationUI.EducationNode.educationNode);
        Vector2 goldToPos = EducationUI.EducationNode.educationNode.statusNode.gold.TransformPoint(Vector2.zero, EducationUI.EducationNode.educationNode);
        // The gold animation always plays. Its returned delay is used only when there is no
        // adventure reward.
        float delay = EducationUI.EducationNode.educationNode.TradeRewardAnimation(goldStartPos, goldToPos, goldConfig, 10);
        // Without adventure rewards, no food animation will close the window, so a sequence closes
        // it once the gold animation's delay has passed.
        if (!_haveAdventureReward) {
            Sequence seq = FairyGUIAction.CreateSequence(this);
            seq.AppendInterval(delay);
            seq.AppendCallback(() =>
            {
                CloseBtnEvent();
            });
        }
    }
}

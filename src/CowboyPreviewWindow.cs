/*
 * Previews a foreman from its config, or from owned ForemanData whose level and attributes take
 * precedence. OnInit builds a star list sized to the default grade and a looping Spine animation
 * named after the object's Fid. It also fills in the localized name, the attributes, the level and
 * the challenge-reward limit group. A ShareSuccessNotification plays the confirm animation.
 */
using CommonUI;
using CowboyPackUI;
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;
using Spine.Unity;

public class CowboyPreviewWindow : PopupWindow<CowboyPreviewNode>
{
    private BaseUISource _uiSource;

    private ForemanConfig _foremanConfig;

    private ForemanData _foremanData;

    private SkeletonAnimation _cowboyAniSa;

    private bool _isGet;

    public CowboyPreviewWindow(ForemanConfig foremanConfig, bool isGet = false)
    {
        _uiSource = new BaseUISource(true, "CowboyPackUI");
        AddUISource(_uiSource);
        PackageName = "CowboyPackUI";
        ResourceName = "CowboyPreviewNode";
        _foremanConfig = foremanConfig;
        _isGet = isGet;
    }

    public CowboyPreviewWindow(ForemanData foremanData)
    {
        _uiSource = new BaseUISource(true, "CowboyPackUI");
        AddUISource(_uiSource);
        PackageName = "CowboyPackUI";
        ResourceName = "CowboyPreviewNode";
        _foremanData = foremanData;
        // The config comes from the owned data, so both constructors leave _foremanConfig set for
        // OnInit.
        _foremanConfig = foremanData.Config;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("GetShareRewardNotification", this);
        NotificationCenter.Default.RemoveRegister("ShareSuccessNotification", this);
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        CanAppQuit = true;
        ProhibitAppQuit = true;
        // The star count is the default grade: a DefaultGrade of 3 gives three stars, and the list
        // is resized to fit three items.
        _mainNode.starList.numItems = _foremanConfig.DefaultGrade;
        _mainNode.starList.ResizeToFit(_foremanConfig.DefaultGrade);
        // The animation name is "Foreman" followed by the object's Fid, so a Fid of 12 gives
        // "Foreman12".
        string animationName = $"Foreman{_foremanConfig.GetObjectData.Fid}";
        _cowboyAniSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(animationName, 2f, _mainNode.cowboyAniGraph);
        _mainNode.cowboyAniGraph.scale = new Vector2(2.8f, 2.8f);
        _cowboyAniSa.setAnimationForTrack(0, "watch_hold1", loop: true);
        _mainNode.cowboyNameLabel.text = Common.LocalizedStringForKey(_foremanConfig.GetObjectData.Title);
        ForemanAttributeNode attributeNode = _mainNode.heroInfoNode as ForemanAttributeNode;
        if (_foremanData != null)
        {
            attributeNode.reloadData(_foremanData);
        }
        else
        {
            attributeNode.reloadData(_foremanConfig);
        }
        // The limit group is visible only when ChallengeDataHandler reports this foreman as a
        // challenge reward.
        _mainNode.vipLimitGroup.visible = DataHandler<ChallengeDataHandler>.Instance.isChallegeRewardForeman(_foremanConfig.Id);
        // Without owned data the config's default level is shown; with it, the foreman's current
        // level.
        if (_foremanData == null)
        {
            _mainNode.levelNode.text = ObjectConvert.toString(_foremanConfig.DefaultLevel);
        }
        else
        {
            _mainNode.levelNode.text = ObjectConvert.toString(_foremanData.Level);
        }
        _mainNode.shareBtn.onClick.Add(shareBtnEvent);
        _mainNode.status.selectedPage = "none";
        NotificationCenter.Default.Register("ShareSuccessNotification", this, delegate
        {
            ConfirmAniNode confirmAniNode = _mainNode.confirmNode as ConfirmAniNode;
            confirmAniNode.playAni("successfully", confirmAniNode.y);
        });
    }

    private void shareBtnEvent()
    {
    }
}

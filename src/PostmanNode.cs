/*
 * Postman popup over the education home screen. It hides home elements and scrolls the home list
 * to the top. It then plays the postman Spine animation and the mailbox delivery, and closes
 * itself once the animation length plus one second has passed. Closing restores the home elements,
 * removes the scroll listener and posts notifications to reload local email and fire
 * postmanTrigger.
 */
using System.Collections.Generic;

using UnityEngine;
using FairyGUI;
using DG.Tweening;
using Spine.Unity;
using GameLib.NotificationCenter;

public class PostmanNotification
{
	public const string PostmanTrigger = "postmanTrigger";
}

/// <summary>
/// 邮箱弹窗(刷新弹窗)
/// </summary>
public class PostmanWindow : PopupWindow<EducationUI.PostmanNode>
{
    public const string PlayHousekeeperAnime = "PlayHousekeeperAnime";

    public PostmanWindow():base()
    {
        PackageName = "EducationUI";
        ResourceName = "PostmanNode";
        // Alpha 0 keeps the modal layer from dimming the home screen during the animation.
        BackgroundAlpha = 0f;
    }

    private CommonUI.ResourceNode _resourceNode;
    private GList _playAnimationList;

    protected override void OnInit()
    {
        base.OnInit();

        CanAppQuit = false;
        ProhibitAppQuit = false;

        //有个背景 为了消除显示的边际问题 播放完在消除

        EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
      
        _playAnimationList = educationNode.mantoNode.list;
        // If the list is already at the top, the animation starts at once. Otherwise the list
        // scrolls to the top with animation, and the onScrollEnd listener starts it.
        _playAnimationList.scrollPane.onScrollEnd.Add(showPostmanAnimation);
        if (FloatConvert.isZero(_playAnimationList.scrollPane.posY))
        {
            showPostmanAnimation();
        }
        else
        {
            _playAnimationList.scrollPane.SetPosY(0,true);
        }
        educationNode.groundNode.npcButton.visible = false;
        educationNode.leftTopGroup.visible = false;
        educationNode.mantoNode.mask.visible = true;

        // This records in user defaults that the housekeeper animation has been played.
        Common.SetBoolToUserDefaults(true, PlayHousekeeperAnime);
    }

    public override void Dispose ()
    {
        // The native object in the postman graph is cleared before disposal, detaching the Spine
        // object set up in showPostmanAnimation.
        _mainNode.postmanGraph.SetNativeObject ((FairyGUI.DisplayObject)null);
        base.Dispose();
    }

    public override void CloseBtnEvent()
    {
        //恢复首页元素
        EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;

        educationNode.groundNode.npcButton.visible = true;
        _playAnimationList.scrollPane.onScrollEnd.Remove(showPostmanAnimation);
        // The NPC button becomes visible again but is placed at twice the screen width, off
        // screen.
        educationNode.groundNode.npcButton.x = GRoot.inst.width * 2;
        educationNode.leftTopGroup.visible = true;
        educationNode.mantoNode.mask.visible = false;
        //刷新邮箱列表
        NotificationCenter.Default.Post("LocalEmailReload", null, null);
        NotificationCenter.Default.Post("postmanTrigger", null, null);
        base.CloseBtnEvent();
    }

    /// <summary>
    /// This replaces the base grow animation with a 0.6 s wait and then OnShown, with no scale or
    /// fade.
    /// </summary>
    protected override void DoShowAnimation()
    {
        Sequence showSequence = FairyGUIAction.CreateSequence(this);

        showSequence.AppendInterval(0.6f).OnComplete(
            () => {
                OnShown ();
            });
    }

    private void showPostmanAnimation()
    {
        EducationUI.MantoGroundNode mantoGroundNode = EducationUI.EducationNode.educationNode.groundNode.mantoGroundNode;
        mantoGroundNode.playEmailBoxAnimation();

        SkeletonAnimation groundPostman = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("Postman", 2f, _mainNode.postmanGraph);
        // For example, a 2.5 s "show" clip gives 3.5 s, after which the mailbox status is set and
        // the window closes itself.
        float playDurationTime = groundPostman.setAnimation("show", false) + 1;
      
        mantoGroundNode.mailBoxStatus = EducationUI.MailBoxStatus.Delivery;

        Sequence mantoAnimationSequence = FairyGUIAction.CreateSequence(this);

        mantoAnimationSequence.AppendInterval(playDurationTime).OnComplete(
            () => {               
                mantoGroundNode.setChooseMailStatus();
                CloseBtnEvent();
            }
        );
    }
}

/*
 * Plays the tab-unlock sequence as a state machine. Each assignment to unlockEffectStatus runs the
 * entry step for the new state, and unlockUpdate moves the two timed states on. startUnlockTab
 * goes through Init and Prepare, where an NPC dialog slides in and the background fades. UnlockTab
 * plays the tab effect, and GuideClick leaves only the new tab visible for the player to tap. The
 * tab background's gear stop then moves to UnlockScreen's full-screen effect, and Over restores
 * tabs, touch and control. _obj, built by checkUnlockTab, holds each tab key's button, image,
 * locked button and effect graph.
 */
using System;
using FairyGUI;
using GameLib.NotificationCenter;
using DG.Tweening;
using GuideUI;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

namespace EducationUI
{
public partial class EducationNode
{
    public string unlockTabType;
    private float _delay;
    private float _currentDelay;
    private GList _playAnimationList;
    private UnlockObject _unlockTab;
    private Dictionary<string, UnlockObject> _obj;
    private GuideUI.NpcDialogNode _npcDialogNode;
    private UnlockEffectStatus _unlockEffectStatus;

    /// <summary>
    /// Assigning the current value does nothing. Every real change zeroes _currentDelay before the
    /// entry step runs; None has no case, so assigning it only resets state.
    /// </summary>
    public UnlockEffectStatus unlockEffectStatus
    {
        get
        {
            return _unlockEffectStatus;
        }
        set
        {
            if (_unlockEffectStatus == value)
            {
                return;
            }
            _unlockEffectStatus = value;
            _currentDelay = 0;
            switch (unlockEffectStatus)
            {
                case UnlockEffectStatus.Init:
                    {
                        unlockAnimationInit();
                    }
                    break;
                case UnlockEffectStatus.Prepare:
                    {
                        unlockAnimationPrepare();
                    }
                    break;
                case UnlockEffectStatus.UnlockTab:
                    {
                        unlockAnimationTabEffect();
                    }
                    break;
                case UnlockEffectStatus.GuideClick:
                    {
                        unlockAnimationGuide();
                    }
                    break;
                case UnlockEffectStatus.UnlockScreen:
                    {
                        unlockAnimationScreenEffect();
                    }
                    break;
                case UnlockEffectStatus.Over:
                    {
                        unlockAnimationOver();
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Needs unlockTabType set and _obj built, since the dictionary lookup throws for an unknown
    /// key. The current list is kept for Over, and Animation control also hides the time reward
    /// box.
    /// </summary>
    private void unlockAnimationInit()
    {
        unlockTabNode.background.alpha = 0;
        unlockTabNode.visible = true;
        Timers.inst.AddUpdate(unlockUpdate);
        _unlockTab = _obj[unlockTabType];
        _unlockTab.tabButton.onClick.Add(hideAnimationGuide);
        bottomNode.tabBackground.OnGearStop.Add(setScreenEffectStatus);
        _playAnimationList = currentList;
        GlobalController.Instance.controlType = GlobalControlType.Animation;
    }

    /// <summary>
    /// The touch block added here is released in unLockTabEvent when GuideClick begins; dragging is
    /// cancelled so the list stops under the dialog.
    /// </summary>
    private void unlockAnimationPrepare()
    {
        increaseDisableTouch();
        _playAnimationList.scrollPane.CancelDragging();
        unlockGuideWords();
    }

    private void unlockAnimationGuide()
    {
        bottomNode.guideNode.visible = true;
        unLockTabEvent();
    }

    /// <summary>
    /// Its clip length becomes _delay for unlockUpdate. A second touch block, released in Over,
    /// covers the effect. When the full-screen scale is above 1, the graph is scaled uniformly and
    /// centred on the root.
    /// </summary>
    private void unlockAnimationScreenEffect()
    {
        GameSoundManager.playSFX(CommonDefine.UnlockModeSFX, 1f);
        var _locusSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_220", 2, unlockTabNode.graph);
        _delay = _locusSa.setAnimation("ui1", false, 0, 0);
        PlayHideNpcDialog();
        increaseDisableTouch();
        float endScale = GlobalController.Instance.FullScreenSaScale;
		if(endScale > 1)
		{
			var graph = unlockTabNode.graph;
			graph.scale = new Vector2(endScale,endScale);
			graph.x = (GRoot.inst.width - graph.actualWidth) * 0.5f;
			graph.y = (GRoot.inst.height - graph.actualHeight) * 0.5f;
		}
		NotificationCenter.Default.Post("GuideStepUnlockTabEndNotification");
    }

    /// <summary>
    /// Tab buttons of unlocked systems are shown again, with trade and battle kept hidden until
    /// guides 51 and 31 are complete. The mask fades out over 0.5 s and hides, the effect graphs
    /// are cleared, the handlers and timer are removed, and control returns to the user.
    /// </summary>
    private void unlockAnimationOver()
    {
        decreaseDisableTouch();
        mantoTabBtn.visible = true;
        UnlockSystemDataHandler data = DataHandler<UnlockSystemDataHandler>.Instance;
        List<string> types = data.unlockTabSystem;

        foreach (string key in types)
        {
            bool isUnlock = data.isSystemUnlocked(key);
            if (isUnlock)
            {
                UnlockObject obj = _obj[key];
                bool isVisible = true;
                GuideDataHandler guideData = DataHandler<GuideDataHandler>.Instance;
                bool isGettingBasicSkill = guideData.GetGuideComplete(51);
                if (!isGettingBasicSkill && key == "tradeTab")
                {
                    isVisible = false;
                }
                bool isBattleEntranceOpen = guideData.GetGuideComplete(31);
                if (!isBattleEntranceOpen && key == "battleTab")
                {
                    isVisible = false;
                }
                obj.tabButton.visible = isVisible;
            }
        }

        _playAnimationList.scrollPane.onScrollEnd.Remove(unlockGuideWords);
        _playAnimationList = null;
        playTweenFade(() => {unlockTabNode.visible = false;}, 0, 0.5f);
        unlockTabNode.graph.SetNativeObject(null);
        _unlockTab.tabGraph.SetNativeObject(null);
        _unlockTab.tabButton.onClick.Remove(hideAnimationGuide);
        bottomNode.tabBackground.OnGearStop.Remove(setScreenEffectStatus);
        Timers.inst.Remove(unlockUpdate);
        unlockEffectStatus = UnlockEffectStatus.None;
        GlobalController.Instance.controlType = GlobalControlType.User;
        NotificationCenter.Default.Post("EducationTabUnlcokAnimationEndNotification");
    }

	/// <summary>
	/// Two assignments in a row run Init's setup and then Prepare's.
	/// </summary>
	public void startUnlockTab()
	{
        unlockEffectStatus = UnlockEffectStatus.Init;
		unlockEffectStatus = UnlockEffectStatus.Prepare;
	}

    public void hideFinger()
    {
        bottomNode.guideNode.visible = false;
    }

	public GObject getUnlockTab()
	{
        return _unlockTab.tabImage;
	}

    /// <summary>
    /// Gear stops outside GuideClick are ignored, so only the tap stage can advance to the screen
    /// effect.
    /// </summary>
    private void setScreenEffectStatus()
    {
        if (unlockEffectStatus == UnlockEffectStatus.GuideClick)
        {
            unlockEffectStatus = UnlockEffectStatus.UnlockScreen;
        }
    }

    private void setTabEffectStatus()
    {
        unlockEffectStatus = UnlockEffectStatus.UnlockTab;
    }

    /// <summary>
    /// Plays "ui2" on the tab graph, and its length becomes _delay; unlockUpdate moves to
    /// GuideClick when it ends, by which point the tab image shows and the locked button is hidden.
    /// </summary>
    private void unlockAnimationTabEffect()
    {
        var _locusSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_220", 2, _unlockTab.tabGraph);
        _delay = _locusSa.setAnimation("ui2", false, 0, 0);
        bottomNode.guideStatus.selectedPage = unlockTabType;
        _unlockTab.tabImage.visible = true;
        _unlockTab.tabUnlockedBtn.visible = false;
    }

    /// <summary>
    /// Runs when the new tab is tapped: posts the guide step, hides the finger, and disposes the
    /// dialog.
    /// </summary>
    private void hideAnimationGuide()
    {
        NotificationCenter.Default.Post("GuideStepClickTabNotification");
        bottomNode.guideNode.visible = false;
        _npcDialogNode.Dispose();
    }
    //准备対话框
    private void unlockGuideWords()
    {
        // The dialog is added to the root, slides to x 50 and then to 0 in 1/6 s each, then the
        // mask fades to 0.5 over 1 s and UnlockTab begins.
        _npcDialogNode = NpcDialogNode.CreateInstance();
        GRoot.inst.AddChild(_npcDialogNode);
        _npcDialogNode.xy = new Vector2(-1514, 1258);
        Sequence mySequence = FairyGUIAction.CreateSequence(_npcDialogNode,UpdateType.Normal, false);
        mySequence.Append(_npcDialogNode.DoTweenMoveX(50, 1.0f/6.0f)).Append(_npcDialogNode.DoTweenMoveX(0, 1.0f/6.0f)).OnComplete(unlockMaskFade);
        _npcDialogNode.leftupNpcText.text = Common.LocalizedStringForKey(unlockTabType, true);             
    }

    private void playTweenFade(TweenCallback onComplete, float value, float time)
    {
        unlockTabNode.background.DoTweenFade(value, time).OnComplete(onComplete);
    }

    private void unlockMaskFade()
    {
        playTweenFade(setTabEffectStatus, 0.5f, 1);
    }

    /// <summary>
    /// Only UnlockScreen and UnlockTab are timed; each advances once _currentDelay reaches the clip
    /// length stored in _delay.
    /// </summary>
    private void unlockUpdate(System.Object param=null)
    {
        if (unlockEffectStatus == UnlockEffectStatus.UnlockScreen)
        {
            _currentDelay += Time.deltaTime;
            if (_currentDelay >= _delay)
            {
                unlockEffectStatus = UnlockEffectStatus.Over;
            }
        }
        else if (unlockEffectStatus == UnlockEffectStatus.UnlockTab)
        {
            _currentDelay += Time.deltaTime;
            if (_currentDelay >= _delay)
            {
                unlockEffectStatus = UnlockEffectStatus.GuideClick;
            }
        }
    }

    /// <summary>
    /// Children are found by naming convention: key + "Btn" here, and key + "Img", "LockedBtn" and
    /// "Graph" in the bottom node. A missing locked button is allowed. Locked systems keep their
    /// layout visibility, and unlocked ones follow the same guide 51 and 31 gates as Over.
    /// </summary>
    private void checkUnlockTab()
    {
        UnlockSystemDataHandler data = DataHandler<UnlockSystemDataHandler>.Instance;
        _obj = new Dictionary<string, UnlockObject>();
        foreach (string key in data.unlockTabSystem)
        {
            UnlockObject obj = new UnlockObject();
            obj.tabButton = GetChild(key + "Btn") as EduTabButton;
            obj.tabImage = bottomNode.GetChild(key + "Img") as GImage;
            obj.tabUnlockedBtn = bottomNode.GetChild(key + "LockedBtn") as LockedBtn;
            obj.tabGraph = bottomNode.GetChild(key + "Graph") as GGraph;
            _obj.Add(key, obj);

            bool isUnlock = data.isSystemUnlocked(key);
            if (isUnlock)
            {
                bool isVisible = true;
                GuideDataHandler guideData = DataHandler<GuideDataHandler>.Instance;
                bool isGettingBasicSkill = guideData.GetGuideComplete(51);
                if (!isGettingBasicSkill && key == "tradeTab")
                {
                    isVisible = false;
                }
                bool isBattleEntranceOpen = guideData.GetGuideComplete(31);
                if (!isBattleEntranceOpen && key == "battleTab")
                {
                    isVisible = false;
                }
                obj.tabButton.visible = isVisible;
                obj.tabImage.visible = isVisible;
                if (obj.tabUnlockedBtn != null)
                {
                    obj.tabUnlockedBtn.visible = !isVisible;
                }
            }
        }
    }

	/// <summary>
	/// Shows a tab's button and image by the same naming convention, without the guide gates; the
	/// image must exist.
	/// </summary>
	public void UnlockTabBtn(string unlock) 
    {
        EduTabButton button = GetChild(unlock + "Btn") as EduTabButton;
        GImage image = bottomNode.GetChild(unlock + "Img") as GImage;
        LockedBtn locked = bottomNode.GetChild(unlock + "LockedBtn") as LockedBtn;
        button.visible = true;
        image.visible = true;
        if (locked != null)
        {
            locked.visible = false;
        }
	}

    /// <summary>
    /// Throws for a key not built by checkUnlockTab.
    /// </summary>
    public UnlockObject getUnlockTab(string tabName)
    {
        return _obj[tabName];
    }

    public EduTabButton getTabBtn(string tabName)
    {
        return GetChild(tabName + "Btn") as EduTabButton;
    }

    /// <summary>
    /// Leaves only the newly unlocked tab button visible and hides manto, so the only tab to tap is
    /// the new one; this decrease releases the block from Prepare.
    /// </summary>
    private void unLockTabEvent()
    {
        foreach (UnlockObject obj in _obj.Values)
        {
            obj.tabButton.visible = obj.tabButton == _unlockTab.tabButton;
        }
        mantoTabBtn.visible = false;
        decreaseDisableTouch();
        bottomNode.guideStatus.selectedPage = unlockTabType;
    }
}
}

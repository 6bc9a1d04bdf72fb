/*
 * A tutorial overlay made of a mask window, a touch window, an NPC dialog bubble and a pointing
 * gesture. SetBackgroundVisible, also reached through ResetGuideLayer, clears the whole overlay
 * before a step. A step fills the dialog with ReloadNPCDialogText, moves it with
 * NPCDialogAnimationPrepare and slides it with PlayShowOutAnimation or PlayNPCAnimation.
 * PlayGesturesNode has to set the direction before PointToTarget runs, because placement reads
 * guideGesture.gesturesType. Clicks on touchGuideNode pass through a capture handler that, while
 * TouchStatus is Block, stops the event and posts a notification. The normal click handler posts
 * TouchGuideLayerMaskNotification.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using DG.Tweening;
using GameLib.NotificationCenter;

namespace GuideUI
{
public class GuideNodeLayer : GComponent
{
    public string PackageName;
    public string ResourceName;
    /// <summary>
    /// Read by the capture handler; Awake sets it to Block.
    /// </summary>
    public GuideNodeLayerTouchStatus TouchStatus;
    
    public GuideMaskNode background;
    public NpcDialogBoxNode npcDialogBoxNode;
    /// <summary>
    /// The dialogBoxNode* graphs serve only as position anchors that NPCDialogAnimationPrepare
    /// copies onto the bubble.
    /// </summary>
    public GGraph dialogBoxNodeLeftDown;
    public GGraph dialogBoxNodeRightDown;
    public GGraph dialogBoxNodeLeftUp;
    public GGraph dialogBoxNodeRightUp;
    public GuideTouchNode touchGuideNode;
    public GuideGesturesNode guideGesture;
    /// <summary>
    /// Resized and moved by PointToTarget to cover the target object exactly.
    /// </summary>
    public GGraph guideGestureIcon;
    public GGraph dialogBoxNodeLeftMiddle;
    public GGraph dialogBoxNodeRightMiddle;

    public const string URL = "ui://risi38r3qu4x5";

    public GuideNodeLayer()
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

    void Awake()
    {
        // Starts in Block, so clicks are intercepted until another status is set.
        TouchStatus = GuideNodeLayerTouchStatus.Block;

        touchGuideNode.onClick.Add(TouchMaskEvent);
        // The capture listener runs in the capture phase, ahead of bubble-phase click listeners.
        touchGuideNode.onClick.AddCapture(TouchMaskEventCapture);
    }

    void OnDestroy()
    {

    }

	/// <summary>
	/// Passes false, which hides the mask and also collapses both windows, hides the dialog and
	/// resets the gesture.
	/// </summary>
	public void ResetGuideLayer()
    {
        SetBackgroundVisible(false);
    }

    void TouchMaskEvent()
    {
        Common.Log("TouchMaskEvent");
        NotificationCenter.Default.Post("TouchGuideLayerMaskNotification", null, this);
    }

    void TouchMaskEventCapture(EventContext context)
    {
        Common.Log("TouchMaskEventCapture");
        if (TouchStatus == GuideNodeLayerTouchStatus.Block)
        {
            Common.Log("TouchMaskEventCapture Block");
            // Stops the click from travelling further before the block notification is posted.
            context.StopPropagation();
            NotificationCenter.Default.Post("GuideStepInTouchBlockButtonNotification", null, this);
        }
    }

    public NpcDialogNode GetNpcDialogNode()
    {
        return npcDialogBoxNode.dialogNode;
    }

    /// <summary>
    /// The location string names a page on the dialog's status controller, so it must match one of
    /// that controller's pages.
    /// </summary>
    public void ReloadNPCDialogText(string text, string location)
    {
        npcDialogBoxNode.dialogNode.status.selectedPage = location;
        NpcDialogNode dialogNode = GetNpcDialogNode();
        npcDialogBoxNode.visible = true;
        string PropertyString = Common.LocalizedStringForKey(text, true);
        // Each icon key found in the localized text is replaced, at every occurrence, by its
        // dictionary value converted to a string.
        foreach (KeyValuePair<string, object> KeyValue in DataHandler<GuideDataHandler>.Instance.IconDictionary)
        {
            int result = PropertyString.IndexOf(KeyValue.Key);
            if (result > -1)
            {
                PropertyString = PropertyString.Replace(KeyValue.Key, ObjectConvert.toString(KeyValue.Value));
            }
        }
        
        dialogNode.leftupNpcText.text = PropertyString;
        TextFormat tf = dialogNode.leftupNpcText.textFormat;
        // French and German get size 50 and every other language gets 65; the change applies only
        // once the format is assigned back.
        if (Common.GetCurrentLanguage() == "fr" || Common.GetCurrentLanguage() == "de")
        {
            tf.size = 50;
        }
        else
        {
            tf.size = 65;
        }
        dialogNode.leftupNpcText.textFormat = tf;


    }

    /// <summary>
    /// Copies the matching anchor's position onto the bubble; an unknown location leaves the bubble
    /// where it was.
    /// </summary>
    public void NPCDialogAnimationPrepare(string location)
    {
        if (location == NPCLocation.NPCLocationLeftUp)
        {
            npcDialogBoxNode.xy = dialogBoxNodeLeftUp.xy;
        }
        else if (location == NPCLocation.NPCPositionLeftDown)
        {
            npcDialogBoxNode.xy = dialogBoxNodeLeftDown.xy;
        }
        else if (location == NPCLocation.NPCLocationRightUp)
        {
            npcDialogBoxNode.xy = dialogBoxNodeRightUp.xy;
        }
        else if (location == NPCLocation.NPCPositionRightDown)
        {
            // Right-down places the bubble at the right-down anchor.
            npcDialogBoxNode.xy = dialogBoxNodeRightDown.xy;
        }
        else if (location == NPCLocation.NPCPositionLeftMiddle)
        {
            npcDialogBoxNode.xy = dialogBoxNodeLeftMiddle.xy;
        }
        else if (location == NPCLocation.NPCPositionRightMiddle)
        {
            npcDialogBoxNode.xy = dialogBoxNodeRightMiddle.xy;
        }
    }

    /// <summary>
    /// An unrecognised type changes neither direction nor rotation, but the two flags are still
    /// applied.
    /// </summary>
    public void PlayGesturesNode(string type = GesturesTypeString.Left,bool hadGestures = true, bool hadEffect = true)
    {
        if (type == GesturesTypeString.Left)
        {
            guideGesture.PlayLeftAnimation();
        }
        else if (type == GesturesTypeString.Right)
        {
            guideGesture.PlayRightAnimation();
        }
        else if (type == GesturesTypeString.Top)
        {
            guideGesture.PlayTopAnimation();
        }
        else if (type == GesturesTypeString.Down)
        {
            guideGesture.PlayDownAnimation();
        }
        else if (type == GesturesTypeString.LeftOblique)
        {
            guideGesture.PlayLeftObliqueAnimation();
        }
        guideGesture.HadGestures = hadGestures;
        guideGesture.HadEffect = hadEffect;
    }

    /// <summary>
    /// Places the gesture beside targetObj, covers it with guideGestureIcon, and fits the mask and
    /// touch windows to areaObj. A null target returns at once; areaObj and targetObj.parent are
    /// used without a null check.
    /// </summary>
    public void PointToTarget(GObject targetObj, GObject areaObj, bool notTouch = false)
    {
        if(targetObj == null)
        {
            return;
        }
        
        float targetObjWidth = targetObj.actualWidth;
        float targetObjHeight = targetObj.actualHeight;
        guideGestureIcon.SetSize(targetObjWidth, targetObjHeight);

        Vector2 gesturePosition = targetObj.xy;
        Vector2 iconPosition = targetObj.xy;

        // For Left, the pointer sits right of the target and is centred vertically; a 200x100
        // target at (10,20) with an 80x60 pointer gives (210,40).
        if (guideGesture.gesturesType == GesturesType.Left)
        {
            gesturePosition.x += targetObj.actualWidth;
            gesturePosition.y += (targetObjHeight - guideGesture.actualHeight) / 2;
        }
        else if (guideGesture.gesturesType == GesturesType.Right)
        {
            // Right, Top and Down follow the same pattern, placing the pointer on the left, below
            // and above the target, centred on the other axis.
            gesturePosition.x -= guideGesture.actualWidth;
            gesturePosition.y += (targetObjHeight - guideGesture.actualHeight) / 2;
        }
        else if (guideGesture.gesturesType == GesturesType.Top)
        {
            gesturePosition.x += (targetObjWidth - guideGesture.actualWidth) / 2;
            gesturePosition.y += targetObjHeight;
        }
        else if (guideGesture.gesturesType == GesturesType.Down)
        {
            gesturePosition.x += (targetObjWidth - guideGesture.actualWidth) / 2;
            gesturePosition.y -= guideGesture.actualHeight;
        }
        else if (guideGesture.gesturesType == GesturesType.LeftOblique)
        {
            // LeftOblique puts the pointer's origin at the target's centre instead of beside it.
            gesturePosition.x += targetObj.actualWidth / 2;
            gesturePosition.y += targetObj.actualHeight / 2;
        }
        

        float offsetX = 0;
        float offsetY = 0;
        // With pivotAsAnchor, the position marks the pivot, so the offset moves the window back to
        // the top-left; width 300 with pivotX 0.5 gives -150.
        if (areaObj.pivotAsAnchor)
        {
            offsetX = areaObj.width * -areaObj.pivotX;
            offsetY = areaObj.height * -areaObj.pivotY;
        }

        Vector2 gestureStartPosition = Vector2.zero;
        // Converts from the target's parent space to root space, then into this layer's space, so
        // the position holds however deeply the target is nested.
        gestureStartPosition = targetObj.parent.TransformPoint(gesturePosition, GRoot.inst);
        gestureStartPosition = GRoot.inst.TransformPoint(gestureStartPosition, this);
        guideGesture.xy = gestureStartPosition;

        gestureStartPosition = Vector2.zero;
        gestureStartPosition = targetObj.parent.TransformPoint(iconPosition, GRoot.inst);
        gestureStartPosition = GRoot.inst.TransformPoint(gestureStartPosition, this);
        guideGestureIcon.xy = gestureStartPosition;

        Rect areaRect = Rect.zero;
        // An area with no parent is transformed through its own coordinate space instead of its
        // parent's.
        if (areaObj.parent == null)
        {
            areaRect = areaObj.TransformRect(new Rect(areaObj.x, areaObj.y, areaObj.actualWidth, areaObj.actualHeight), GRoot.inst);
        }
        else
        {
            areaRect = areaObj.parent.TransformRect(new Rect(areaObj.x, areaObj.y, areaObj.actualWidth, areaObj.actualHeight), GRoot.inst);
        }


        areaRect = GRoot.inst.TransformRect(areaRect, this);
        GObject windowBg = background.window;
        // The mask window takes the area's size and its position with the pivot offset applied.
        windowBg.size = areaRect.size;
        windowBg.xy = new Vector2(areaRect.position.x + offsetX, areaRect.position.y + offsetY);

        GObject windowTouch = touchGuideNode.window;
        // The touch window normally copies the mask window; notTouch collapses it to zero size at
        // the origin.
        if (!notTouch)
        {
            windowTouch.size = windowBg.size;
            windowTouch.xy = windowBg.xy;
            
        }
        else
        {
            windowTouch.size = Vector2.zero;
            windowTouch.xy = Vector2.zero;
            
        }
    }

    /// <summary>
    /// The layer and touchGuideNode are always made visible and touchable; only the mask's
    /// visibility follows the argument.
    /// </summary>
    public void SetBackgroundVisible(bool visible)
    {
        this.visible = true;
        this.touchable = true;
        background.visible = visible;
        // The mask itself never takes touches.
        background.touchable = false;
        touchGuideNode.visible = true;
        touchGuideNode.touchable = true;
        npcDialogBoxNode.visible = false;
        // Collapsing both windows to 0x0 clears any highlight left from a previous PointToTarget.
        background.window.SetSize(0, 0);
        touchGuideNode.window.SetSize(0, 0);
        guideGesture.gesturesNode.rotation = 0;
        guideGesture.HadEffect = false;
        guideGesture.HadGestures = false;
    }

    public void PlayNPCAnimation(TweenCallback onComplete)
    {
        // Nudges the bubble to x 50 and back to x 0, each leg lasting 0.5/3 seconds, about 0.17 s,
        // before onComplete runs.
        var seq = npcDialogBoxNode.CreateSequence(UpdateType.Normal);
        seq.Append(npcDialogBoxNode.DoTweenMoveX(50, 0.5f/3)).Append(npcDialogBoxNode.DoTweenMoveX(0, 0.5f/3)).OnComplete(onComplete);
    }

    public void PlayShowOutAnimation(string location, TweenCallback onComplete)
    {
        // The left anchors bounce 50 to the right. Right-up and right-down use the right-up anchor
        // and bounce 50 to the left, so an anchor at x 900 goes 900 to 850 and back to 900.
        float posX = dialogBoxNodeLeftUp.x;
        float toposX = posX + 50;
        if (location == NPCLocation.NPCLocationRightUp || location == NPCLocation.NPCPositionRightDown)
        {
            posX = dialogBoxNodeRightUp.x;
            toposX = posX - 50;
        }
        var seq = npcDialogBoxNode.CreateSequence(UpdateType.Normal);
        // InvalidateBatchingState runs on each tween update while the bubble moves.
        seq.Append(npcDialogBoxNode.DoTweenMoveX(toposX, 0.5f/3)).Append(npcDialogBoxNode.DoTweenMoveX(posX, 0.5f/3)).
            OnUpdate(()=>{ InvalidateBatchingState();}).OnComplete(onComplete);
    }

    static public GuideNodeLayer CreateInstance()
    {
        return (GuideNodeLayer)UIPackage.CreateObject("GuideUI", "GuideNodeLayer");
    }

    /// <summary>
    /// Binds fields by child index, so the package's child order must match these eleven positions.
    /// </summary>
    public override void ConstructFromXML(FairyGUI.Utils.XML xml)
    {
        base.ConstructFromXML(xml);

        background = (GuideMaskNode)GetChildAt(0);
        npcDialogBoxNode = (NpcDialogBoxNode)GetChildAt(1);
        dialogBoxNodeLeftDown = (GGraph)GetChildAt(2);
        dialogBoxNodeRightDown = (GGraph)GetChildAt(3);
        dialogBoxNodeLeftUp = (GGraph)GetChildAt(4);
        dialogBoxNodeRightUp = (GGraph)GetChildAt(5);
        touchGuideNode = (GuideTouchNode)GetChildAt(6);
        guideGesture = (GuideGesturesNode)GetChildAt(7);
        guideGestureIcon = (GGraph)GetChildAt(8);
        dialogBoxNodeLeftMiddle = (GGraph)GetChildAt(9);
        dialogBoxNodeRightMiddle = (GGraph)GetChildAt(10);
    }
}
}

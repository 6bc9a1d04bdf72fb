/*
 * Draws a guide pointer graphic and turns it toward one of five directions. Each Play method
 * stores the direction in gesturesType and sets a matching rotation on gesturesNode.
 * GuideNodeLayer later reads gesturesType to place the pointer beside its target. HadGestures
 * shows or hides the graphic, while HadEffect only stores a flag.
 */
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;

namespace GuideUI
{
public class GuideGesturesNode : GComponent
{
    bool _hadGestures = false;
    bool _hadEffect = false;
    /// <summary>
    /// Starts as Left; GuideNodeLayer.PointToTarget reads it to choose where the pointer sits
    /// relative to the target.
    /// </summary>
    public GesturesType gesturesType = GesturesType.Left;

    public GesturesMainNode gesturesNode;
    
    public const string URL = "ui://risi38r3qu4x0";

    public GuideGesturesNode()
    {

    }

    /// <summary>
    /// The setter also toggles gesturesNode.visible, so gesturesNode must already be bound by
    /// ConstructFromXML.
    /// </summary>
    public bool HadGestures
    {
        get
        {
            return _hadGestures;
        }

        set
        {
            _hadGestures = value;
            gesturesNode.visible = _hadGestures;
        }
    }

    /// <summary>
    /// Only records the flag; nothing in this class reacts to it.
    /// </summary>
    public bool HadEffect
    {
        get
        {
            return _hadEffect;
        }

        set
        {
            _hadEffect = value;
        }
    }

    /// <summary>
    /// Awake runs after base construction so that bound children already exist.
    /// </summary>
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
        
    }

    void OnDestroy()
    {
        
    }

    /// <summary>
    /// Rotations across the methods are Left -90, LeftOblique -45, Top 0, Right 90 and Down 180
    /// degrees.
    /// </summary>
    public void PlayLeftAnimation()
    {
        gesturesType = GesturesType.Left;
        gesturesNode.rotation = -90;
    }

    public void PlayLeftObliqueAnimation()
    {
        gesturesType = GesturesType.LeftOblique;
        gesturesNode.rotation = -45;
    }

    public void PlayRightAnimation()
    {
        gesturesType = GesturesType.Right;
        gesturesNode.rotation = 90;
    }

    public void PlayTopAnimation()
    {
        gesturesType = GesturesType.Top;
        gesturesNode.rotation = 0;
    }

    public void PlayDownAnimation()
    {
        gesturesType = GesturesType.Down;
        gesturesNode.rotation = 180;
    }

    static public GuideGesturesNode CreateInstance()
    {
        return (GuideGesturesNode)UIPackage.CreateObject("GuideUI", "GuideGesturesNode");
    }

    public override void ConstructFromXML(FairyGUI.Utils.XML xml)
    {
        base.ConstructFromXML(xml);

        // The pointer graphic is child 1 of the package component.
        gesturesNode = (GesturesMainNode)GetChildAt(1);
    }
}
}

using DG.Tweening;
using FairyGUI;
using UnityEngine;

/// <summary>
/// DOTween tweens of a UI object's alpha, position, scale and size, for sequences, and its
/// removal from its parent. With isIndependentUpdate a tween runs on unscaled time, so it also
/// plays while the game's time scale is 0.
/// </summary>
public static class GObjectConvert
{
    public static Tweener DoTweenFade(this GObject obj, float endValue, float duration, bool isIndependentUpdate = false)
    {
        return Setup(DOTween.To(() => obj.alpha, value => obj.alpha = value, endValue, duration), obj, isIndependentUpdate);
    }

    public static Tweener DoTweenMoveX(this GObject obj, float endValue, float duration, bool isIndependentUpdate = false)
    {
        return Setup(DOTween.To(() => obj.x, value => obj.x = value, endValue, duration), obj, isIndependentUpdate);
    }

    public static Tweener DoTweenMoveY(this GObject obj, float endValue, float duration, bool isIndependentUpdate = false)
    {
        return Setup(DOTween.To(() => obj.y, value => obj.y = value, endValue, duration), obj, isIndependentUpdate);
    }

    public static Tweener DoTweenScale(this GObject obj, Vector2 endValue, float duration, bool isIndependentUpdate = false)
    {
        return Setup(DOTween.To(() => new Vector2(obj.scaleX, obj.scaleY), value => obj.SetScale(value.x, value.y), endValue, duration), obj, isIndependentUpdate);
    }

    public static Tweener DoTweenResize(this GObject obj, Vector2 endValue, float duration, bool isIndependentUpdate = false)
    {
        return Setup(DOTween.To(() => new Vector2(obj.width, obj.height), value => obj.SetSize(value.x, value.y), endValue, duration), obj, isIndependentUpdate);
    }

    /// <summary>
    /// FairyGUIChild.removeFromParent as an extension, for the files that do not import FairyGUI.
    /// </summary>
    public static void removeFromParent(this GObject obj, bool dispose = false)
    {
        FairyGUIChild.removeFromParent(obj, dispose);
    }

    private static Tweener Setup(Tweener tweener, GObject obj, bool isIndependentUpdate)
    {
        tweener.SetTarget(obj);
        if (isIndependentUpdate)
        {
            tweener.SetUpdate(UpdateType.Normal, true);
        }
        return tweener;
    }
}

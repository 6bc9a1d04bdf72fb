using FairyGUI;
using UnityEngine;

/// <summary>
/// A swipe on a UI object: from touch begin to touch end, position is the offset moved, and
/// onAction fires when that offset reaches actionDistance on either axis. A touch carries its
/// position as the event data (a Vector2); a touch without one (a tap) moves nothing.
/// </summary>
public class SwipeGesture
{
    /// <summary>
    /// The offset of the last swipe, in UI units (x right, y down).
    /// </summary>
    public Vector2 position;

    private const int actionDistance = 20;

    public EventListener onAction { get; private set; }

    private Vector2 _startPosition;

    public SwipeGesture(GObject host)
    {
        onAction = new EventListener(this, "onSwipeAction");
        host.onTouchBegin.Add(OnTouchBegin);
        host.onTouchEnd.Add(OnTouchEnd);
    }

    private void OnTouchBegin(EventContext context)
    {
        _startPosition = TouchPosition(context, Vector2.zero);
        position = Vector2.zero;
    }

    private void OnTouchEnd(EventContext context)
    {
        position = TouchPosition(context, _startPosition) - _startPosition;
        if (Mathf.Abs(position.x) >= actionDistance || Mathf.Abs(position.y) >= actionDistance)
        {
            onAction.Call();
        }
    }

    private static Vector2 TouchPosition(EventContext context, Vector2 none)
    {
        return context.data is Vector2 ? (Vector2)context.data : none;
    }
}

/// <summary>
/// Whether the guide layer blocks touches.
/// </summary>
public enum GuideNodeLayerTouchStatus
{
    Normal,
    Block,
}

/// <summary>
/// Direction of a guide gesture.
/// </summary>
public enum GesturesType
{
    Left,
    LeftOblique,
    Right,
    Top,
    Down,
}

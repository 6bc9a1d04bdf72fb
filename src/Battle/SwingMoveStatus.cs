/// <summary>
/// Movement of a swing bar.
/// </summary>
public enum SwingMoveStatus
{
    Stop,
    Move,
}

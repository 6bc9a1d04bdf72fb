/// <summary>
/// Interaction of an education animation state.
/// </summary>
public enum InteractStatus
{
    SayHello,
    Over,
}

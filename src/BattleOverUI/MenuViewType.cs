/// <summary>
/// View the home scene opens on. PowerUpNode passes it as ReloadTransitionScene's type, where 0
/// loads the scene through the transition scene.
/// </summary>
public enum MenuViewType
{
    BackpackView = 0,
}

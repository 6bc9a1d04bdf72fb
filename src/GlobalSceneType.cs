/// <summary>
/// What the current scene shows.
/// </summary>
public enum GlobalSceneType
{
    SceneTypeEdu,
    SceneTypeBattle,
    SceneTypeGameOver,
}

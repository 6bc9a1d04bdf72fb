/// <summary>
/// Build index of each scene. The home scene and the battle scene stand under several names.
/// </summary>
public enum SceneName
{
    LoadingScene = 0,
    EducationScene = 1,
    Education = EducationScene,
    Edu = EducationScene,
    EducationRoom = EducationScene,
    SceneHome = EducationScene,
    MenuScene = EducationScene,
    TransitionScene = 2,
    BattleScene = 3,
    BATTLE_MAP_SCENE = BattleScene,
    BattleWithScreenShot = BattleScene,
}

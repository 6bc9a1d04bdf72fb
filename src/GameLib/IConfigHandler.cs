/// <summary>
/// What ModuleManager keeps of each config handler named in module.json.
/// </summary>
public interface IConfigHandler
{
    bool configLoaded { get; }

    void LoadConfig();

    void ChangeLanguage();
}

/// <summary>
/// What ModuleManager keeps of each data module's handler: reloading, the server's cache, redis
/// and sync data, dropping the local store and the language change.
/// </summary>
public interface IDataHandler
{
    bool configLoaded { get; }

    void LoadConfig();

    void ReloadUserData();

    void SetCacheData(object userData);

    void SetRedisData(object data);

    void SetSyncData(object userData);

    void DropDB();

    void ChangeLanguage();
}

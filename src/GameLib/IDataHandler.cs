/// <summary>
/// What ModuleManager keeps of each data module's handler: a config handler (module.json may name it
/// among the handlers whose configs load at start) with reloading, the server's cache, redis
/// and sync data, dropping the local store and the language change.
/// </summary>
public interface IDataHandler : IConfigHandler
{
    void ReloadUserData();

    void SetCacheData(object userData);

    void SetRedisData(object data);

    void SetSyncData(object userData);

    void DropDB();
}

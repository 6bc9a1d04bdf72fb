/// <summary>
/// Generic singleton base for the managers that are not config handlers (PopupManager,
/// TimerManager, SettingManager …); T is the concrete subclass. Like DataHandler, the single
/// instance is built when the static field initializes, which runs the constructor and OnInit.
/// </summary>
public abstract class SingletonData<T> where T : new()
{
    private static T _instance = new T();
    public static T Instance
    {
        get
        {
            return _instance;
        }
    }

    protected SingletonData()
    {
        OnInit();
    }

    protected virtual void OnInit()
    {
    }
}

using GameLib;

/// <summary>
/// ui source
/// </summary>
internal class BaseUISource : FairyGUI.IUISource
{
    /// <summary>
    /// 是否有讀取此uisource
    /// </summary>
    private bool _loaded;

    /// <summary>
    /// 是否同步
    /// </summary>
    private bool _synced;
    
    /// <summary>
    /// 所有uisource中的 package
    /// </summary>
    private string[] _packages;
    
    /// <summary>
    /// 讀取package完畢所要call的event
    /// </summary>
    private FairyGUI.UILoadCallback _callback;

    /// <summary>
    /// 讀取 package 的數量
    /// </summary>
    private int _packageLoadedCount;
    
    /// <summary>
    /// uisource構建式
    /// </summary>
    /// <param name="synced">同步</param>
    /// <param name="packages">ui package 名稱</param>
    public BaseUISource(bool synced, params string[] packages)
    {
        // The synced flag picks between immediate loading and callback-driven loading.
        _synced = synced;
        _packages = packages;
    }

    public string fileName { get; set; }

    public bool loaded
    {
        get { return _loaded; }
    }

    public void Load(FairyGUI.UILoadCallback callback)
    {
        // State is reset on each Load so the source can be loaded again.
        _loaded = false;
        _callback = callback;
        _packageLoadedCount = 0;

        if (_synced)
        {
            for (var i = 0; i < _packages.Length; i++)
            {
                CacheManager.AddPackage(_packages[i]);
            }
            _loaded = true;
            // In synced mode the callback runs before Load returns.
            _callback();
        }
        else
        {
            for (var i = 0; i < _packages.Length; i++)
            {
                // Each package reports back once; the callback fires when the count reaches the
                // package total.
                CacheManager.AddPackage(_packages[i], PackageLoadCallback);
            }
        }
    }

    /// <summary>
    /// ui package 讀取完畢要做的事
    /// </summary>
    /// <param name="asset"></param>
    private void PackageLoadCallback(UnityEngine.Object asset)
    {
        _packageLoadedCount++;
        // With no packages in async mode, the callback never fires.
        if (_packageLoadedCount >= _packages.Length)
        {
            _loaded = true;
            _callback();
        }
    }

    /// <summary>
    /// remove packages
    /// </summary>
    public void RemovePackage()
    {
        // Removes every package listed, even if it is still loading.
        for (var i = 0; i < _packages.Length; i++)
        {
            CacheManager.RemovePackage(_packages[i]);
        }
    }
}

/// <summary>
/// Shows a storage popup from StorageUI for the storage id given to the constructor, which defaults
/// to 2. OnInit passes that id to the main node. setPage reloads the gold, ore or product page.
/// </summary>
public class StorageWindow : PopupWindow<StorageUI.StorageNode>
{
    private BaseUISource _uiSource;
    private int _storageId;

    public StorageWindow(int storageId = 2)
    {
        _uiSource = new BaseUISource(true, new string[] { "StorageUI" });
        AddUISource(_uiSource);
        PackageName = "StorageUI";
        ResourceName = "StorageNode";
        _storageId = storageId;
    }
    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }
    protected override void OnInit()
    {
        base.OnInit();
        mainNode.storageId = _storageId;
    }

    /// <summary>
    /// Only the exact strings "gold" and "ore" pick those pages. Anything else, including null or
    /// "Gold", falls through to the product page.
    /// </summary>
    public void setPage(string page)
    {
        if (page == "gold")
        {
            _mainNode.ReloadGold();
        }
        else if (page == "ore")
        {
            _mainNode.ReloadOre();
        }
        else
        {
            _mainNode.ReloadProduct();
        }
    }

}

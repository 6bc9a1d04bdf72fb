using System.Linq;
using System.Reflection;
using FairyGUI;
using Xunit;

/// <summary>
/// The views of the UI packages under Assets/UI: after the game's own binders run
/// (SettingManager.Awake), every node class of a package is built from its view through
/// UIPackage.CreateObject, as the game does, and finds each child, controller and transition that
/// its ConstructFromXML binds. A missing view, or a child at the wrong index or of the wrong type,
/// fails here. In the engine's collection, because packages and extensions are shared.
/// </summary>
[Collection("EngineHost")]
public class ViewsTests
{
    // Fields that a node's own code sets after it is built: the equip window that an icon opens,
    // the object that a locus flies.
    static readonly string[] SetByCode = { "MainNode", "obj" };

    [Theory]
    [InlineData("CommonUI")]
    [InlineData("ButtonUI")]
    [InlineData("LoadingUI")]
    [InlineData("NetworkLoadingUI")]
    public void EveryNodeOfThePackageIsBuiltFromItsViewWithEveryBoundFieldSet(string package)
    {
        SingletonData<SettingManager>.Instance.Awake();
        // MantoAdButton reads the ad module's config and the player's ad data when it is built; the
        // game has loaded both before it shows one.
        AdModuleDataHandler ads = DataHandler<AdModuleDataHandler>.Instance;
        ads.loadAsync = false;
        ads.LoadConfig();
        ads.LoadUserData();
        string[] packages = { "CommonUI", "ButtonUI", package };
        foreach (string p in packages)
            CacheManager.AddPackage(p);
        try
        {
            var nodes = typeof(SettingManager).Assembly.GetTypes()
                .Where(t => t.Namespace == package && t.GetField("URL") != null && typeof(GComponent).IsAssignableFrom(t))
                .ToArray();
            Assert.NotEmpty(nodes);
            foreach (var type in nodes)
            {
                GObject obj = UIPackage.CreateObject(package, type.Name);
                Assert.True(obj != null && obj.GetType() == type, type.Name + " is not built from its view");
                foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!SetByCode.Contains(f.Name) && (typeof(GObject).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(Controller) || f.FieldType == typeof(Transition)))
                        Assert.True(f.GetValue(obj) != null, type.Name + "." + f.Name + " is not bound");
                }
                obj.Dispose();
            }
        }
        finally
        {
            foreach (string p in packages)
                CacheManager.RemovePackage(p);
        }
    }
}

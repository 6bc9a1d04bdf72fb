using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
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
    // the object that a locus flies, the window that shows a decoration node, the permissions node
    // that a member row shows; and the test node's home node, which nothing sets.
    static readonly string[] SetByCode = { "MainNode", "obj", "window", "eduNode", "permissionsNode" };

    static readonly string[] ReadThePlayer = { "AllianceUI", "GameSettingUI", "InviteFriendsUI" };

    [Theory]
    [InlineData("CommonUI")]
    [InlineData("ButtonUI")]
    [InlineData("LoadingUI")]
    [InlineData("NetworkLoadingUI")]
    [InlineData("AllianceUI")]
    [InlineData("SetDecorationUI")]
    [InlineData("EmailUI")]
    [InlineData("ChatUI")]
    [InlineData("FacebookUI")]
    [InlineData("VisitUI")]
    [InlineData("InviteFriendsUI")]
    [InlineData("InviteRewardUI")]
    [InlineData("ShareUI")]
    [InlineData("GameSettingUI")]
    [InlineData("FAQUI")]
    [InlineData("FeedbackUI")]
    [InlineData("GameCreditsUI")]
    [InlineData("RateUI")]
    [InlineData("QuestionnaireUI")]
    [InlineData("CheckInfoUI")]
    [InlineData("NotificationRegisterUI")]
    [InlineData("TestUI")]
    public void EveryNodeOfThePackageIsBuiltFromItsViewWithEveryBoundFieldSet(string package)
    {
        SingletonData<SettingManager>.Instance.Awake();
        // MantoAdButton reads the ad module's config and the player's ad data when it is built; the
        // game has loaded both before it shows one.
        AdModuleDataHandler ads = DataHandler<AdModuleDataHandler>.Instance;
        ads.loadAsync = false;
        ads.LoadConfig();
        ads.LoadUserData();
        // Nodes of these packages read the player's data (an alliance, a name, the invite
        // rewards) when they are built: a player logs in first, as in the game.
        using GuestLogin player = ReadThePlayer.Contains(package) ? new GuestLogin() : null;
        // The packages whose items the package's views name (pkg="<id>"), as the game has them loaded.
        string ui = Path.Combine(UnityEngine.Application.dataPath, "UI");
        var ids = Directory.GetDirectories(ui).Where(d => File.Exists(Path.Combine(d, "package.xml")))
            .ToDictionary(d => Regex.Match(File.ReadAllText(Path.Combine(d, "package.xml")), "packageDescription id=\"(\\w+)\"").Groups[1].Value, Path.GetFileName);
        string[] packages = new[] { "CommonUI", "ButtonUI", package }.Concat(Directory.GetFiles(Path.Combine(ui, package), "*.xml")
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), "pkg=\"(\\w+)\"")).Select(m => ids[m.Groups[1].Value])).Distinct().ToArray();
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

// Stand-in for Unity's AssetBundleManager (namespace AssetBundles). The game's assets are read from
// the Assets folder, so there are no bundles and no bundle manifest to load.
namespace AssetBundles
{
    public static class AssetBundleManager
    {
        public static void InitializeNativeManifest()
        {
        }
    }
}

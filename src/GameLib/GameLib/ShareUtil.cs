using Texture2D = UnityEngine.Texture2D;

namespace GameLib
{
    /// <summary>
    /// Hands text or an image to the device's share sheet. No share sheet runs here, so a share
    /// is written to the log.
    /// </summary>
    public static class ShareUtil
    {
        public static void ShareText(string title, string message, string url)
        {
            UnityEngine.Debug.Log(string.Format("ShareText title: {0} message: {1} url: {2}", title, message, url));
        }

        public static void ShareImage(string title, string message, Texture2D image)
        {
            UnityEngine.Debug.Log(string.Format("ShareImage title: {0} message: {1} image: {2}", title, message, image));
        }
    }
}

using Texture2D = UnityEngine.Texture2D;

namespace GameLib
{
    /// <summary>
    /// Hands text or an image to the device's share sheet. No share sheet runs here, so a share
    /// is written to the log and reported done on the next frame, as the share sheet reports back
    /// to the Global object (GlobalController.OnNativeShareSuccess).
    /// </summary>
    public static class ShareUtil
    {
        public static void ShareText(string title, string message, string url)
        {
            UnityEngine.Debug.Log(string.Format("ShareText title: {0} message: {1} url: {2}", title, message, url));
            ReportShared(title);
        }

        public static void ShareImage(string title, string message, Texture2D image)
        {
            UnityEngine.Debug.Log(string.Format("ShareImage title: {0} message: {1} image: {2}", title, message, image));
            ReportShared(title);
        }

        private static void ReportShared(string title)
        {
            FairyGUI.Timers.inst.Add(0f, 1, param => GlobalController.Instance.OnNativeShareSuccess(title));
        }
    }
}

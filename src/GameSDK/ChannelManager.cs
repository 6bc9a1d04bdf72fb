using UnityEngine;

namespace GameSDK
{
    /// <summary>
    /// The distribution channel's account and statistics SDKs. No channel SDK runs here, so each
    /// call is written to the log.
    /// </summary>
    public sealed class ChannelManager : SingletonData<ChannelManager>
    {
        public void InitStatSDK()
        {
            Debug.Log("ChannelManager InitStatSDK");
        }

        public void InitOrActiviteAccountSDK()
        {
            Debug.Log("ChannelManager InitOrActiviteAccountSDK");
        }

        public void TrackingRetentionEvent(int userId)
        {
            Debug.Log("ChannelManager TrackingRetentionEvent " + userId);
        }

        public void TrackingPurchaseEvent(object purchase)
        {
            Debug.Log("ChannelManager TrackingPurchaseEvent " + purchase);
        }
    }
}

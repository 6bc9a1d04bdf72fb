/*
 * Startup controller for the loading scene. Awake frees unused assets, wakes SettingManager and
 * initializes the stat SDK. Start applies the touch and frame settings, starts SettingManager and
 * shows the LoadingWindow.
 */
using UnityEngine;
using GameSDK;

public class LoadingController : MonoBehaviour
{
    void Awake()
    {
        Common.PropertyTestLog("Profile LoadingController Awake ");

        Resources.UnloadUnusedAssets();
        Common.PropertyTestLog("Profile LoadingController UnloadUnusedAssets ");

        // SettingManager gets its Awake call here and its Start call in Start, mirroring Unity's
        // own order.
        SingletonData<SettingManager>.Instance.Awake();

        ChannelManager.Instance.InitStatSDK();
    }

    void Start()
    {
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 45;

        SingletonData<SettingManager>.Instance.Start();

        InitLoading();
    }

    void InitLoading()
    {
        Common.PropertyTestLog("Profile LoadingController InitLoading ");

        SingletonData<PopupManager>.Instance.ShowWindow<LoadingWindow>();
        Common.PropertyTestLog("Profile LoadingController ShowWindow LoadingWindow ");

        GlobalController.Instance.SetFullScreenSaScale();
        Common.PropertyTestLog("Profile LoadingController SetFullScreenSaScale ");
    }

    void OnDestroy()
    {
    }
}

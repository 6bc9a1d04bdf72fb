/*
 * Scene controller for the education scene, attached next to a FairyGUI UIPanel. Awake loads the
 * UI packages, builds the EducationMainNode panel, publishes it in eduPanel and sets the NPC
 * level. Start closes the loading and transition windows, starts the music, refreshes the building
 * and subscribes to friend-request results. Level swaps the Level{n}UI package as the level
 * changes, and OnDestroy releases the packages, notifications and TrashMan that Awake and Start
 * set up.
 */
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;
using GameHTTP;
using CommonUI;

public class EducationController : MonoBehaviour
{
    public const string ResourceName = "EducationNode";

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other code can reach this panel only while the
    /// scene's controller exists.
    /// </summary>
    public static FairyGUI.UIPanel eduPanel;

    /// <summary>
    /// Levels above 6 are clamped, so Level6UI is the highest level package loaded.
    /// </summary>
    private const int _maxNpcLevel = 6;
    private int _level;

    void Awake()
    {
        Common.PropertyTestLog("Profile EducationController Awake ");

        // ReloadLevel here only sets Level and its UI package. The building is refreshed later, in
        // Start or on NpcUpgrade.
        awakeTrashMan();
        ReloadLevel();
        Common.PropertyTestLog("Profile EducationController ReloadLevel ");

        // 等级变化，刷新
        NotificationCenter.Default.Register("NpcUpgrade", this,
            a =>
            {
                // The level is read first so that ReloadBuilding passes the new Level to the
                // ground node.
                ReloadLevel();
                ReloadBuilding();
            });

        CacheManager.AddPackage("EducationUI");
        CacheManager.AddPackage("EducationAllianceUI");
        CacheManager.AddPackage("OreIconUI");
        CacheManager.AddPackage("BattlePrepareCellUI");
        Common.PropertyTestLog("Profile EducationController AddPackage ");

        // Frees assets that are no longer referenced before the panel is created.
        Resources.UnloadUnusedAssets();
        Common.PropertyTestLog("Profile EducationController UnloadUnusedAssets ");

        // packageName and componentName must be set before CreateUI, which builds
        // EducationMainNode from the EducationUI package added above.
        var panel = GetComponent<FairyGUI.UIPanel>();
        panel.packageName = "EducationUI";
        panel.componentName = "EducationMainNode";
        panel.CreateUI();
        eduPanel = panel;
        Common.PropertyTestLog("Profile EducationController CreateUI ");

        ConfigHandler<CupRankDataHandler>.Instance.startUpDataTimeStatus = true;
        ConfigHandler<LeagueDataHandler>.Instance.StartUpDataTimeStatus = true;

        GlobalController.Instance.sceneType = GlobalSceneType.SceneTypeEdu;
    }

    void OnDestroy()
    {
        eduPanel = null;
        GameSoundManager.stopMusic();

        StopAllCoroutines();

        destroyTrashMan();

        CacheManager.RemovePackage("EducationUI");
        CacheManager.RemovePackage("EducationAllianceUI");

        CacheManager.RemovePackage("OreIconUI");
        CacheManager.RemovePackage("BattlePrepareCellUI");

        // The current level's package is released only when a level was set, just as the setter
        // loads none for level 0.
        if (_level > 0)
            CacheManager.RemovePackage(string.Format("Level{0}UI", _level));

        // Removes all three registrations made in Awake and Start, keyed by this instance.
        NotificationCenter.Default.RemoveRegister("NpcUpgrade", this);
        NotificationCenter.Default.RemoveRegister("AddFriendResult", this);
        NotificationCenter.Default.RemoveRegister("ConfirmFriendResult", this);
    }

    public int Level
    {
        get { return _level; }
        set
        {
            // Setting the same level is ignored, so no package is added or removed.
            if (_level == value)
                return;

            _level = value;

            if (_level > 0)
            {
                // For example, npcLevel 9 is clamped to 6, which loads Level6UI and then unloads
                // Level5UI.
                CacheManager.AddPackage(string.Format("Level{0}UI", _level));    // 先加载
                CacheManager.RemovePackage(string.Format("Level{0}UI", _level - 1));    // 再删除
            }
        }
    }

    void awakeTrashMan()
    {
        // Loads and instantiates the TrashMan prefab. destroyTrashMan later finds and destroys it
        // through TrashMan.instance.
        Transform transformTrashMan = SingletonData<FileUtils>.Instance.LoadFromFile<Transform>("TrashManObject.prefab");
        GameObject trashManMonoObj = Instantiate(transformTrashMan).gameObject;
        TrashMan trashMan = trashManMonoObj.GetComponent<TrashMan>();
        Debug.Log("trashMan " + trashMan);
    }

    void destroyTrashMan()
    {
        if (TrashMan.instance != null)
        {
            // Clearing the static reference after Destroy lets the null check above pass
            // harmlessly on a second call.
            Destroy(TrashMan.instance.gameObject);
            TrashMan.instance = null;
        }
    }

    void Start()
    {
        Common.PropertyTestLog("Profile EducationController Start ");

        NotificationCenter.Default.Post("LoadingCloseWindowNotification", null, null);
        NotificationCenter.Default.Post("TransitionCloseWindowNotification", null, null);
        Common.PropertyTestLog("Profile EducationController Post Notification ");

        GameSoundManager.playMusic("EducationBGM", 1f, 0f);
        Common.PropertyTestLog("Profile EducationController playMusic ");

        ReloadBuilding();
        Common.PropertyTestLog("Profile EducationController ReloadBuilding ");

        // Single touch and a 45 fps cap apply while this scene runs.
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 45;

        #region Register

        NotificationCenter.Default.Register("AddFriendResult", this,
            msg =>
            {
                var httpMessage = msg.UserInfo as HTTPMessage;
                // A failed request shows nothing; only a NO_ERROR reply pops the confirmation
                // window.
                if (httpMessage.ErrorCode != ServerErrorCode.NO_ERROR)
                    return;

                SimpleAlertWindow confirm = new SimpleAlertWindow(Common.LocalizedStringForKey("Add friend"), Common.LocalizedStringForKey("Sending successful"));
                SingletonData<PopupManager>.Instance.ShowWindow(confirm);
            });

        NotificationCenter.Default.Register("ConfirmFriendResult", this,
            msg =>
            {
                var httpMessage = msg.UserInfo as HTTPMessage;
                if (httpMessage.ErrorCode != ServerErrorCode.NO_ERROR)
                    return;

                var request = msg.Source as HTTPRequest;
                // The agree flag of the original request picks the message. It defaults to the
                // refusal text when the flag is absent.
                bool agree = DictionaryConvert.boolValue(request.Params, "agree", false);
                string tips = Common.LocalizedStringForKey("Refused this request");
                if (agree)
                {
                    tips = Common.LocalizedStringForKey("Add a success");
                }

                EducationUI.EducationNode node = EducationUI.EducationNode.educationNode;
                string content = Common.LocalizedStringForKey(tips.toString());
                // The confirmation animation plays at half the screen height, for example at 960
                // on a screen 1920 pixels tall.
                node.PlayConfirmAni(content, Screen.height / 2f);
            });

        #endregion
    }

    private void ReloadLevel()
    {
        int npcLevel = DataHandler<UserDataHandler>.Instance.GameUserData.npcLevel;
        // For example, npcLevel 4 sets Level 4, while npcLevel 8 is clamped to 6.
        Level = Mathf.Min(_maxNpcLevel, npcLevel);
    }

    void ReloadBuilding()
    {
        EducationUI.EducationNode node = EducationUI.EducationNode.educationNode;
        // Without the education node nothing is refreshed, and an error is logged.
        if (node == null) {
            Debug.LogError("educationNode is null");
            return;
        }
        node.groundNode.ChangeBuildEvent(Level);
    }
}

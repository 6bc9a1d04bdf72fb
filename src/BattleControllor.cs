/*
 * Unity component that sets up and tears down the battle scene's UI and audio. Awake registers the
 * Battle UI package and builds the BattleNode component on the attached UIPanel. Start configures
 * the battle sound component, plays the battle music, lowers its volume and posts a notification.
 * OnDestroy stops the music and removes the package again. PropertyTestLog logs a marker after
 * each step.
 */
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;

public class BattleControllor : MonoBehaviour
{
    public BattleControllor()
    {
    }

    void Awake()
    {
        Common.PropertyTestLog("Profile BattleControllor Awake ");
        // The package is added before the panel creates its UI from it.
        CacheManager.AddPackage("Battle");
        Common.PropertyTestLog("Profile BattleControllor AddPackage ");
        UIPanel uiPanel = GetComponent<UIPanel>();
        uiPanel.packageName = "Battle";
        uiPanel.componentName = "BattleNode";
        uiPanel.CreateUI();
        Common.PropertyTestLog("Profile BattleControllor CreateUI ");
    }

    void Start()
    {
        Common.PropertyTestLog("Profile BattleControllor Start ");
        SoundManager.configWithComponent(GameObject.Find("AudioController_additional_Battle"));
        Common.PropertyTestLog("Profile BattleControllor configWithComponent ");
        GameSoundManager.playMusic("BattleBGM");
        Common.PropertyTestLog("Profile BattleControllor playMusic ");
        GameSoundManager.reduceMusicVolume();
        Common.PropertyTestLog("Profile BattleControllor reduceMusicVolume ");
        NotificationCenter.Default.Post("TransitionCloseWindowNotification");
        Common.PropertyTestLog("Profile BattleControllor Post Notification ");
    }

    void OnDestroy()
    {
        GameSoundManager.stopMusic();
        CacheManager.RemovePackage("Battle");
    }
}

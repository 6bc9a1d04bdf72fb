/*
 * Builds the TestBattleNode panel from the Battle package while this object lives, and releases
 * the package when it is destroyed.
 */
using UnityEngine;

public class TestController : MonoBehaviour
{
    void Awake()
    {
        CacheManager.AddPackage("Battle");
        var panel = GetComponent<FairyGUI.UIPanel>();
        panel.packageName = "Battle";
        panel.componentName = "TestBattleNode";
        panel.CreateUI();
    }

    void OnDestroy()
    {
        CacheManager.RemovePackage("Battle");
    }

    void Start()
    {
    }

    /// <summary>
    /// Returns to the Education scene through a transition.
    /// </summary>
    void BackEvent()
    {
        SingletonData<PopupManager>.Instance.ReloadTransitionScene(SceneName.Education, 0);
    }
}

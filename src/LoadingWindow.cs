/*
 * Covers the screen while a scene loads and closes only when told to after the expected scene has
 * arrived. OnInit picks iPad or standard background and logo URLs, subscribes to SceneManager
 * events and registers for LoadingCloseWindowNotification. OnSceneLoaded records the loaded
 * scene's name and allows closing, and the notification closes the window only when that name
 * matches _sceneName. Hiding waits one second on a timer before disposing and informing
 * PopupManager, and Dispose removes every subscription and the pending timer.
 */
using System.Collections.Generic;
using FairyGUI;
using DG.Tweening;
using LoadingUI;
using GameLib.NotificationCenter;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// 加载中，加载窗口
/// </summary>
public class LoadingWindow : PopupWindow<LoadingNode>
{
	#region SerializeVariable
	/// <summary> 加载窗口关闭推送名 </summary>
	public const string LoadingCloseWindowNotification = "LoadingCloseWindowNotification";
	#endregion

	#region variable

	private SceneName _sceneName;

	/// <summary> BaseUISource对象,UI素材管理 </summary>
	private BaseUISource _uiSource;

	private bool _canClose;
	private string _closeName;

	private string festivalName = string.Empty;

    #endregion

    #region Constructor
    public LoadingWindow ()
	{
		// The expected scene is fixed here; a notification after any other scene has loaded leaves
		// the window open.
		_sceneName = SceneName.EducationScene;

		// festivalName is empty in this class, so the plain iPad or standard background package is
		// loaded; OnInit's URLs append the same suffix.
		string loadingBg = (GlobalController.Instance.isIpad ? "LoadingIpadBgUI" : "LoadingBgUI") + festivalName;
		_uiSource = new BaseUISource(true, loadingBg, "LoadingUI", "LoadingLogoBgUI");
		AddUISource(_uiSource);

		PackageName = "LoadingUI";
		ResourceName = "LoadingNode";

		CheckPopup = false;
		ClosePopupTriggerGuide = false;
	}
	#endregion

	#region Override

	public override void Dispose()
	{
		Timers.inst.Remove(CloseLoadingWindow);
		SceneManager.sceneLoaded -= OnSceneLoaded; 
		SceneManager.sceneUnloaded -= OnSceneUnloaded;
		SceneManager.activeSceneChanged -= OnActiveSceneChanged;
		_uiSource.RemovePackage();
		NotificationCenter.Default.RemoveRegister(LoadingCloseWindowNotification, this);
		base.Dispose();
	}

	protected override void OnInit()
	{
		base.OnInit();

		string loadingUrl = string.Format("ui://LoadingBgUI{0}/LoadingBackground", festivalName);
		string logoUrl = "ui://LoadingLogoBgUI/LogoTitleIcon";
		if (GlobalController.Instance.isIpad) {
			loadingUrl = string.Format("ui://LoadingIpadBgUI{0}/LoadingBackground", festivalName);
			logoUrl = "ui://LoadingLogoBgUI/IpadLogoTitleIcon";
		}
		_mainNode.background.url = UIPackage.NormalizeURL(loadingUrl);
		_mainNode.titleLogoIcon.url = UIPackage.NormalizeURL(logoUrl);

		ProhibitAppQuit = false;
		CanAppQuit = false;

		SceneManager.sceneLoaded += OnSceneLoaded; 
		SceneManager.sceneUnloaded += OnSceneUnloaded;
		SceneManager.activeSceneChanged += OnActiveSceneChanged;

		NotificationCenter.Default.Register (LoadingCloseWindowNotification, this, 
			(NotificationMessage a) => {
				// _canClose and _closeName are set only in OnSceneLoaded, so a notification posted
				// before any scene load is ignored.
				if (_canClose && _closeName != null && _closeName == ObjectConvert.toString(_sceneName)) {
					ClosePopupWindow(false, CheckPopup);
				}
			}
		);
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
		// The build index is cast to SceneName, so the name comparison relies on SceneName values
		// matching build indices.
		SceneName buildIndex = (SceneName)scene.buildIndex;
		UnityEngine.Debug.LogFormat("SceneLoaded buildIndex {0} mode {1}", buildIndex, mode);
		_canClose = true;
		_closeName = ObjectConvert.toString (buildIndex);
	}

	private void OnSceneUnloaded(Scene scene)
	{
        UnityEngine.Debug.LogFormat("SceneUnloaded {0}", (SceneName)scene.buildIndex);
    }

	private void OnActiveSceneChanged(Scene previousScene, Scene scene) {
		SceneName buildIndex = (SceneName)scene.buildIndex;
		UnityEngine.Debug.LogFormat("ActiveSceneChanged from {0} to {1}", (SceneName)previousScene.buildIndex, buildIndex);
	}

	protected override void DoShowAnimation()
	{
		OnShown();
	}

	protected override void DoHideAnimation()
	{
		// One-shot timer firing after one second; Dispose removes the same callback so it cannot
		// run on a disposed window.
		Timers.inst.Add(1.0f, 1, CloseLoadingWindow);
	}

	private void CloseLoadingWindow (object param)
	{
		UnityEngine.Debug.Log ("CloseLoadingWindow");
		CloseAndDispose();
		SingletonData<PopupManager>.Instance.CloseLoadingWindow();
	}

    #endregion
}

/*
 * Covers the screen while switching to another scene or to a UI view, and closes itself once the
 * target is ready. DoShowAnimation fades the background in and calls OnShown, which hides every
 * other popup and either loads TransitionScene (type Scene) or unloads unused assets first (type
 * Window). For a scene switch, OnSceneLoaded answers TransitionScene by freeing assets and loading
 * the target, and the next load marks the window closable; for a UI switch, loadNewSceneWindow
 * marks it closable directly. checkCloseWindow, run then or on TransitionCloseWindowNotification,
 * closes after 0.25 s only when closable.
 */
using FairyGUI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using GameLib.NotificationCenter;
using UnityEngine.Events;
using EducationUI;
using Battle;
using TransitionUI;

/// <summary>
/// Values for the constructor's type argument; loadTransition compares against 0, the Scene value.
/// </summary>
public class TransitionType
{
	public const int Scene = 0; 		/// 场景过场
	public const int Window = 1;		/// UI过场
}

public class TransitionWindow : PopupWindow<TransitionNode>
{
	#region SerializeVariable
	/// <summary> 过场背景推送名 </summary>
	public const string TransitionCloseWindowNotification = "TransitionCloseWindowNotification";
	#endregion

	#region variable
	
	/// <summary> 过场index标识 </summary>
	private const string LevelTipsIndex = "LevelTipsIndex";

	private SceneName _sceneName = SceneName.BattleScene;

	private int _type;

	private bool _canClose;

	/// <summary> BaseUISource对象,素材管理 </summary>
	private BaseUISource _uiSource;
	#endregion

	#region Constructor
	public TransitionWindow(SceneName sceneName = SceneName.BattleScene, int type = TransitionType.Scene)
	{
		_sceneName = sceneName;
		_type = type;

		string[] source = { "BattleOverBgUI", "TransitionUI" };
		_uiSource = new BaseUISource (true, source);
		UnityEngine.Debug.Log ("Profile TransitionWindow Construct " + UnityEngine.Time.realtimeSinceStartup);
		AddUISource (_uiSource);
		UnityEngine.Debug.Log ("Profile TransitionWindow AddUISource " + UnityEngine.Time.realtimeSinceStartup);
		ClosePopupTriggerGuide = false;

		PackageName = "TransitionUI";
		ResourceName = "TransitionNode";
	}
	#endregion

	#region Override
	public override void Dispose()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded; 
		SceneManager.sceneUnloaded -= OnSceneUnloaded;
		SceneManager.activeSceneChanged -= OnActiveSceneChanged;
		_uiSource.RemovePackage();

		NotificationCenter.Default.RemoveRegister (TransitionCloseWindowNotification, this);
		base.Dispose();
	}

	protected override void OnInit()
	{
		UnityEngine.Debug.Log ("Profile TransitionWindow OnInit " + UnityEngine.Time.realtimeSinceStartup);
		base.OnInit();
		ProhibitAppQuit = false;
		CanAppQuit = false;
		UnityEngine.Debug.Log ("Profile TransitionWindow base OnInit " + UnityEngine.Time.realtimeSinceStartup);

		HasBackgroundAlphaChannel = false;

		// Reset on each init so only a scene load or loadNewSceneWindow after this point can allow
		// closing.
		_canClose = false;
		if (_sceneName == SceneName.BattleScene) {
			// Entering battle switches the global control mode before any loading starts.
			GlobalController.Instance.controlType = GlobalControlType.Battle;
			_mainNode.status.selectedPage = "battle";
		}
		else {
			_mainNode.status.selectedPage = "normal";
		}

		SceneManager.sceneLoaded += OnSceneLoaded; 
		SceneManager.sceneUnloaded += OnSceneUnloaded;
		SceneManager.activeSceneChanged += OnActiveSceneChanged;

		NotificationCenter.Default.Register (TransitionCloseWindowNotification, this, 
			(NotificationMessage a) => {
				// Ignored until _canClose is true, so on the Scene path the window closes only on
				// a notification posted after the target scene has loaded.
				checkCloseWindow();
			}
		);
	}

	protected override void OnShown()
	{
		base.OnShown ();
		if (_sceneName == SceneName.BattleScene) {
			loadTransition ();
		}
		else {
			// Non-battle targets switch to the education page and show the next rotating tip
			// before loading.
			_mainNode.status.selectedPage = "education";
			changeTipsLabel ();
			loadTransition ();
		}
	}

	protected override void DoShowAnimation()
	{
		// The background goes from 0.8 to full alpha in 0.1 s before loading begins, so the screen
		// is covered first.
		_mainNode.bg.alpha = 0.8f;
		var mySequence = this.CreateSequence ();
		mySequence.Append (_mainNode.bg.DoTweenFade (1, 0.1f, true))
			.AppendCallback(() => 
				{
					OnShown();
				}
			);
	}

	protected override void DoHideAnimation()
	{
		_mainNode.bg.alpha = 1f;
		var mySequence = this.CreateSequence ();
		mySequence.Append (_mainNode.bg.DoTweenFade (1, 0.1f, true))
			.AppendCallback(() => 
				{
					if (EducationNode.educationNode != null)
					{
						EducationNode.educationNode.leftTra.Play();
						EducationNode.educationNode.rightTra.Play();
					}
					CloseAndDispose();
				}
			);
	}
	#endregion
	

	#region Private method
	private void closePopupWindow ()
	{
		ClosePopupWindow (false, true);
	}

	private void OnSceneUnloaded(Scene scene)
	{
		UnityEngine.Debug.Log ("Profile TransitionWindow OnSceneUnloaded " + UnityEngine.Time.realtimeSinceStartup);
        UnityEngine.Debug.LogFormat("SceneUnloaded {0}", (SceneName)scene.buildIndex);
    }

	private void OnActiveSceneChanged(Scene previousScene, Scene scene) {
		UnityEngine.Debug.Log ("Profile TransitionWindow OnActiveSceneChanged " + UnityEngine.Time.realtimeSinceStartup);
		SceneName buildIndex = (SceneName)scene.buildIndex;
		UnityEngine.Debug.LogFormat("ActiveSceneChanged from {0} to {1}", (SceneName)previousScene.buildIndex, buildIndex);
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
		SceneName buildIndex = (SceneName)scene.buildIndex;
		UnityEngine.Debug.Log ("Profile TransitionWindow OnSceneLoaded " + UnityEngine.Time.realtimeSinceStartup);
		UnityEngine.Debug.LogFormat("SceneLoaded buildIndex {0} mode {1}", buildIndex, mode);
		// Loading the intermediate TransitionScene triggers asset unloading and then the real
		// target load; any other scene loading counts as the target arriving.
		if (buildIndex == SceneName.TransitionScene) {
			GlobalController.Instance.UnloadUnusedAssets (() => {
				GlobalController.Instance.LoadNewScene (_sceneName);
			});
		}
		else {
			_canClose = true;
		}
	}

	/// <summary>
	/// 加载过场景
	/// </summary>
	private void loadTransition()
	{
		// Every other popup is hidden so only this window stays over the switch.
		SingletonData<PopupManager>.Instance.HideAllWindow(this);
		if (_type == 0) {
			GlobalController.Instance.LoadNewScene(SceneName.TransitionScene);
		}
		else {
			GlobalController.Instance.UnloadUnusedAssets (() => {
				loadNewSceneWindow();
			});
		}
	}

	private void loadNewSceneWindow ()
	{
		_canClose = true;
		if (_sceneName == SceneName.BattleScene) {
			// On a UI switch to battle, a BattleWindow is handed to ShowWindowAfter relative to
			// this window instead of loading a scene.
			var window = new BattleWindow ();
			SingletonData<PopupManager>.Instance.ShowWindowAfter (window, this);
		} else if (_sceneName == SceneName.EducationScene) {
			GameSoundManager.playMusic("EducationBGM");
		}
		checkCloseWindow ();
	}

	/// <summary>
	/// 检查是否可以关闭
	/// </summary>
	private void checkCloseWindow ()
	{
		if (_canClose) {
			if (_sceneName == SceneName.BattleScene) {
				var mySequence = this.CreateSequence ();
				mySequence.AppendInterval (0.25f);
				mySequence.OnComplete (() => {
					closePopupWindow ();
				});
			}else {
				var mySequence = this.CreateSequence ();
				mySequence.AppendInterval (0.25f);
				mySequence.OnComplete (closePopupWindow);
			}
		}
	}

	/// <summary>
	/// 更新并切换过场描述语句
	/// </summary>
	private void changeTipsLabel()
	{
		// The tip index rotates through 1 to tipRange and persists in user defaults: with tipRange
		// 5, a stored 2 shows tip 3 and a stored 5 wraps to 1; the text key is levelTips with the
		// index appended.
		int levelIndex = Common.IntegerFromUserDefaults ("levelIndex");
		levelIndex++;
		GameUserData userData = DataHandler<UserDataHandler>.Instance.GameUserData;
		if (levelIndex > ObjectConvert.toInt(userData.tipRange)) {
			levelIndex = 1;
		}
		_mainNode.loadingLabel.text = Common.LocalizedStringForKey (userData.levelTips + levelIndex, false);
		Common.SetIntegerToUserDefaults(levelIndex, "levelIndex");
	}
	#endregion
}

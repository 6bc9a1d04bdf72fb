/*
 * Popup window that hosts a battle. The constructor picks a background package from the current
 * battle input. OnInit switches the global scene type and starts the battle music at reduced
 * volume. Removal from the stage and Dispose undo those settings in turn.
 */
using UnityEngine;
using FairyGUI;
using GameHTTP;
using CommonUI;
using FairyGUIInteractor;
using GameLib;
using GameLib.NotificationCenter;
using Battle;
using UIResourceHelper;

namespace Battle
{
	public class BattleWindow : PopupWindow<BattleNode>
	{
		BaseUISource _uiSource;
		public BattleWindow () : base()
		{
			string _tempName = "BattlePVPBgUI";
			// Every mode other than PVE keeps the PVP background. For PVE with chapterId 3, the
			// name becomes BattlePVE3BgUI, which is loaded alongside the Battle package.
			if (DataHandler<BattleDataHandler>.Instance.battleInput.battleModeType==BattleModeType.PVE) 
			{
				// 需要根据id读取不同的menu
				_tempName = string.Format ("BattlePVE{0}BgUI",DataHandler<BattleDataHandler>.Instance.battleInput.chapterId);
			}

			_uiSource = new BaseUISource (true, new string[]{ "Battle", _tempName });
			this.AddUISource(_uiSource);
			PackageName = "Battle";
			ResourceName = "BattleNode";
		}

		protected override void OnInit()
		{
			base.OnInit ();
			// 当战斗窗口时，不允许退出
			ProhibitAppQuit = false;
			CanAppQuit = false;
			GlobalController.Instance.sceneType = GlobalSceneType.SceneTypeBattle;
			HasBackgroundAlphaChannel = false;

			// 设置一个当前场景的Audio容器 -- 声音被控制之后，player仍然认为组件存在
			SoundManager.configWithComponent(GameObject.Find("AudioController_additional_Battle"));

			GameSoundManager.playMusic ("BattleBGM",1.0f);
			GameSoundManager.reduceMusicVolume ();
		}

		protected override void DoShowAnimation ()
		{
			// 当战斗规则改变，战斗窗口不再包含动画，直接打开
			OnShown ();
		} 

		public override void OnRemovedFromStageEvent ()
		{
			// Control goes back to the user before the base removal runs.
			GlobalController.Instance.controlType = GlobalControlType.User;

			base.OnRemovedFromStageEvent ();
		}

		public override void Dispose ()
		{
			// Undoes the reduceMusicVolume from OnInit before the track is stopped.
			GameSoundManager.recoverMusicVolume ();
			GameSoundManager.stopMusic ();

			_uiSource.RemovePackage();
			base.Dispose ();
		}
	}
}

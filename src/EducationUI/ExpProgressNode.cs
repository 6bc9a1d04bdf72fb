/*
 * Holds the experience bar and level label, and plays the level-up effect. Two Spine animations
 * from the same asset sit in two graph holders. PlayLevelUpAnimation starts both, plays a sound
 * and lowers music to 0.7 for the sound's length. It also starts a per-frame update that copies
 * bone "15"'s scale onto levelLabel for the star animation's duration, and returns that duration
 * so callers can schedule the end. Dispose cancels both timers.
 */
using Spine.Unity;
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class ExpProgressNode : GComponent
	{
		private SkeletonAnimation _levelUpProgressAnimation;
		private SkeletonAnimation _levelUpStarAnimation;
		private Spine.Bone bone;
		/// <summary>
		/// Seconds left for BoneUpdate; set to the star track's duration and counted down each
		/// frame.
		/// </summary>
		private float _delay;

		public GImage arrow;
		public GImage bg;
		public GProgressBar expProgress;
		public GTextField expCount;
		public GGraph progressEffectGraph;
		public GImage levelBg;
		public GGraph starEffectGraph;
		public GTextField levelLabel;

		public const string URL = "ui://i5c3g3lsnxpeadide";

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

		private void Awake()
		{
			_levelUpProgressAnimation = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_219", 2f, progressEffectGraph);
			_levelUpStarAnimation = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_219", 2f, starEffectGraph);
			// Looked up once. Awake runs after ConstructFromXML, so starEffectGraph already exists
			// when the animation is built.
			bone = _levelUpStarAnimation.skeleton.FindBone("15");
		}

		public float PlayLevelUpAnimation()
		{
			Timers.inst.AddUpdate(BoneUpdate);
			GameSoundManager.playSFX(CommonDefine.LevelUpSFX, 1f);
			// The clip length doubles as the one-shot delay before ResetBgmVol. For example, a
			// 2-second clip leaves music at 0.7 for 2 seconds, then back at 1.
			float bgmVol = SoundManager.getAudioLength(CommonDefine.LevelUpSFX);
			AudioController.SetCategoryVolume("Music", 0.7f);
			Timers.inst.Add(bgmVol, 1, ResetBgmVol);
			_levelUpProgressAnimation.setAnimationForTrack(0, "ui1", false);
			Spine.TrackEntry track = _levelUpStarAnimation.setAnimationForTrack(0, "ui2", false);
			// This duration both bounds BoneUpdate and is returned to StatusBarNode, which unlocks
			// touch after it.
			_delay = track.Animation.Duration;
			return _delay;
		}
			
		private void ResetBgmVol(object param = null)
		{
			AudioController.SetCategoryVolume("Music", 1);
		}

		private void BoneUpdate(object param = null)
		{
			// With a 1.5-second duration at about 60 frames per second, the label follows the bone
			// for about 90 frames. The update then removes itself on the first frame after _delay
			// drops below zero.
			if (_delay >= 0)
			{
				levelLabel.SetScale(bone.ScaleX, bone.ScaleY);
				_delay -= UnityEngine.Time.deltaTime;
			}
			else
			{
				Timers.inst.Remove(BoneUpdate);
			}

		}

		public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
		}

		private void OnDestroy()
		{
			// Both timers may still be pending if the node is disposed mid-animation.
			Timers.inst.Remove(BoneUpdate);
			Timers.inst.Remove(ResetBgmVol);
		}

		public static ExpProgressNode CreateInstance()
		{
			return (ExpProgressNode)UIPackage.CreateObject("EducationUI", "ExpProgressNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			arrow = (GImage)GetChildAt(0);
			bg = (GImage)GetChildAt(1);
			expProgress = (GProgressBar)GetChildAt(2);
			expCount = (GTextField)GetChildAt(3);
			progressEffectGraph = (GGraph)GetChildAt(4);
			levelBg = (GImage)GetChildAt(5);
			starEffectGraph = (GGraph)GetChildAt(6);
			levelLabel = (GTextField)GetChildAt(7);
		}
	}
}

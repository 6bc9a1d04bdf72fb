/*This is a generated file, you can modify all of this*/
namespace Battle{
	/// <summary>
	/// ShootButton
	/// </summary>
	public class ShootButton : FairyGUI.GButton
	{
		/// <summary>
		/// Skeleton key and animation names played on shootButtonSa; they are also checked by the
		/// Complete handler.
		/// </summary>
		public const string ShootButtonKey = "eft_ui_207";
		public const string ShootAnimationNameShowIn = "ui1";
		public const string ShootAnimationNameStandby = "ui2";
		public const string ShootAnimationNameNormolAttack = "ui3";
		public const string ShootAnimationNameCritAttack = "ui4";
		public const string ShootAnimationNameForbidAttack = "ui5";
		private Spine.Unity.SkeletonAnimation shootButtonSa;
		private Spine.Unity.SkeletonAnimation shootButtonTopEffectSa;
		private Spine.Unity.SkeletonAnimation shootButtonBottomEffectSa;
		private BattleNode _battleNode;
		/// <summary>
		/// Set by SetHeroSkillView and cleared by ResetHeroSkillView and CreateUISkeleton; while
		/// set, ShootDamgeAnimation plays the bottom effect instead of shootButtonSa.
		/// </summary>
		private bool _uesdHeroSkill;
		public const string URL = "ui://14mji3uqoy7sf";

		public FairyGUI.Controller hadMask;
		public FairyGUI.GGraph shootSaGraph;
		public FairyGUI.GGraph heroSkillBottomSaGraph;
		public FairyGUI.GLoader heroSkillIcon;
		public FairyGUI.GGraph heroSkillTopSaGraph;
		public ShootButton()
		{
		}
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}
		
		public override void Dispose()
		{
			OnDestroy();
            base.Dispose();
		}
		private void Awake()
		{
		}
		private void OnDestroy()
		{
			// Unsubscribes the Complete handlers before the references are dropped.
			destoryShootButtonSa();
			destoryShootButtonBottomEffectSa();
			_battleNode = null;
		}

		private void destoryShootButtonSa()
		{
			if (shootButtonSa != null)
			{
				shootButtonSa.state.Complete -= ShootButtonSaComplete;
				shootButtonSa = null;
			}
		}

		private void destoryShootButtonBottomEffectSa()
		{
			if (shootButtonBottomEffectSa != null)
			{
				shootButtonBottomEffectSa.state.Complete -= ShootButtonEffectSaComplete;
				shootButtonBottomEffectSa = null;
			}
		}

		/// <summary>
		/// Needs CreateUISkeleton to have run first; before that shootButtonSa is null.
		/// </summary>
		private float setAnimation(string name, bool loop)
		{
			return shootButtonSa.setAnimation(name, loop);
		}

		/// <summary>
		/// Resets the hero-skill state and rebuilds both skeletons. Each old skeleton's handler is
		/// unsubscribed first, so calling this again never adds a handler twice. Both skeletons
		/// start on "normol", played once.
		/// </summary>
		public void CreateUISkeleton(BattleNode battleNode)
		{
			_battleNode = battleNode;
			hadMask.selectedPage = "NO";
			_uesdHeroSkill = false;
			destoryShootButtonSa();
            shootButtonSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph(ShootButtonKey, 2f, shootSaGraph);
			shootButtonSa.setAnimationForTrack(0, "normol", false);
            shootButtonSa.state.Complete += ShootButtonSaComplete;

			shootButtonTopEffectSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_272", 2f, heroSkillTopSaGraph);

            destoryShootButtonBottomEffectSa();
            shootButtonBottomEffectSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_271", 2f, heroSkillBottomSaGraph);
            shootButtonBottomEffectSa.setAnimationForTrack(0, "normol", false);
            shootButtonBottomEffectSa.state.Complete += ShootButtonEffectSaComplete;
		}

		private void ShootButtonSaComplete(Spine.TrackEntry trackEntry)
		{
			// After show-in ("ui1") or crit ("ui4") finishes, the button loops standby ("ui2").
			// Other animations stay on their last frame.
			switch(trackEntry.Animation.Name)
			{
				case "ui1":
				case "ui4":
					shootButtonSa.setAnimationForTrack(0, "ui2", true);
					break;
			}
		}
        private void ShootButtonEffectSaComplete(Spine.TrackEntry trackEntry)
		{
			switch(trackEntry.Animation.Name)
			{
				// After a hero-skill hit ("ui2") finishes, the bottom effect goes back to looping
				// "ui1".
				case "ui2":
					shootButtonBottomEffectSa.setAnimationForTrack(0, "ui1", true);
					break;
			}
		}
		public float playShootShowIn()
		{
			return setAnimation(ShootAnimationNameShowIn, false);
		}

		public void StopRoundShootAnimation()
		{
			setAnimation("normol", false);
		}

		public void RecoverShootAnimation()
		{
			setAnimation(ShootAnimationNameStandby, true);
		}

		public void ForbidShootAnimation()
		{
			setAnimation(ShootAnimationNameForbidAttack, false);
		}

		/// <summary>
		/// With a hero skill active, every hit plays the bottom effect's "ui2" and shakes the
		/// battle node. Otherwise a normal hit plays "ui3", and a max-damage hit plays "ui4" and
		/// also shakes.
		/// </summary>
		public void ShootDamgeAnimation(bool isMaxDamageLevel)
		{
			if (_uesdHeroSkill)
			{
                shootButtonBottomEffectSa.setAnimationForTrack(0, "ui2", false);
				_battleNode.PlayShakeAnimation();
			}
			else
			{
				var animationName = ShootAnimationNameNormolAttack;
				if (isMaxDamageLevel)
				{
					animationName = ShootAnimationNameCritAttack;
					_battleNode.PlayShakeAnimation();
				}
				shootButtonSa.setAnimationForTrack(0, animationName, false);
			}
		}

        /// <summary>
        /// Turns on the mask, plays the top effect once, loops the bottom effect and sets the icon.
        /// Later hits then take the hero-skill branch of ShootDamgeAnimation.
        /// </summary>
        public void SetHeroSkillView(string iconUrl)
		{
			hadMask.selectedPage = "YES";
			shootButtonTopEffectSa.setAnimationForTrack(0, "ui1", false);
			shootButtonBottomEffectSa.setAnimationForTrack (0, "ui1", true);

			heroSkillIcon.url = iconUrl;
			_uesdHeroSkill = true;
		}

		public void ResetHeroSkillView()
		{
			hadMask.selectedPage = "NO";
			heroSkillIcon.url = string.Empty;
			_uesdHeroSkill = false;
		}

		public static ShootButton CreateInstance()
		{
			return (ShootButton)FairyGUI.UIPackage.CreateObject("Battle", "ShootButton");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.hadMask = this.GetControllerAt(0);
			// Only children 1, 2, 3 and 5 are bound here; the direct casts throw if those indices
			// hold other types.
			this.shootSaGraph = (FairyGUI.GGraph)this.GetChildAt(1);
			this.heroSkillBottomSaGraph = (FairyGUI.GGraph)this.GetChildAt(2);
			this.heroSkillIcon = (FairyGUI.GLoader)this.GetChildAt(3);
			this.heroSkillTopSaGraph = (FairyGUI.GGraph)this.GetChildAt(5);
		}
	}
}

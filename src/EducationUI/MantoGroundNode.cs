/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;

namespace EducationUI
{
	/// <summary>
	/// Shows a building's ground area at the current level and runs the mailbox's state machine,
	/// drawing each state with a Spine animation. ConstructFromXML binds the children by index.
	/// ConstructFromResource then calls Awake, which hooks the mailbox click and sets the level; it
	/// also registers a per-frame Update and switches to HaveEmail when the email system is
	/// unlocked and a local or server email list is non-empty. Each change to mailBoxStatus plays
	/// that state's animation. Delivery waits for the value returned by its animation call and then
	/// Update moves it to HaveEmail. Mailbox and depot clicks move between the idle and choose
	/// states, and Dispose undoes the timer and the click hooks.
	/// </summary>
	public class MantoGroundNode : GComponent
	{
		public Controller levelStatus;
		public DepotBtn depot;
		public MantoTopBar ground;
		public MailBoxButton mailBoxButton;
		public GImage tipsBg;
		public GTextField tips;
		public GProgressBar productProgressBar;
		public GImage productIcon;
		public GProgressBar oreProgressBar;
		public GImage oreIcon;
		public Transition emailBoxAniamtion;
		public Transition depotAnimation;
		public const string URL = "ui://i5c3g3lsavi03c";

		private int _buildingLevel;

		private Spine.Unity.SkeletonAnimation _mailBoxSa;

		private MailBoxStatus _mailBoxStatus;

		private float _delay;

		private float _currentDelay;

		public MantoGroundNode()
		{
		}

		public int buildingLevel
		{
			get
			{
				return _buildingLevel;
			}
			set
			{
				// An unchanged level returns early, so the Spine object is not rebuilt;
				// reloadBuildingLevel re-applies the pages without this check.
				if (_buildingLevel == value)
				{
					return;
				}
				_buildingLevel = value;

				// The same level text is used as the page name on this controller and on the
				// depot's and mailbox's controllers, so all three must define matching pages.
				string buildingLevelText = ObjectConvert.toString(_buildingLevel);
				levelStatus.selectedPage = buildingLevelText;
				depot.levelStatus.selectedPage = buildingLevelText;
				mailBoxButton.levelStatus.selectedPage = buildingLevelText;

				// The old native object is detached before a new skeleton is built into the same
				// graph.
				mailBoxButton.emailBoxGraph.SetNativeObject(null);
				_mailBoxSa = null;
				// The asset level is capped at 4, so levels 4 to 6 all load "Email4", while level
				// 2 loads "Email2".
				string emailName = string.Format("Email{0}", System.Math.Min(4, _buildingLevel));
				_mailBoxSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph(emailName, 2f, mailBoxButton.emailBoxGraph);
			}
		}

		public MailBoxStatus mailBoxStatus
		{
			get
			{
				return _mailBoxStatus;
			}
			set
			{
				// Setting the current status again does nothing, so repeating Delivery does not
				// restart its timer.
				if (_mailBoxStatus == value)
				{
					return;
				}
				_mailBoxStatus = value;
				// Resets the Delivery timer so each new state counts from zero.
				_currentDelay = 0;

				// Both choose states go to chooseMailBox, which reads the status again to pick the
				// animation.
				switch (mailBoxStatus)
				{
					case MailBoxStatus.None: mailBoxNone(); break;
					case MailBoxStatus.Delivery: mailDelivery(); break;
					case MailBoxStatus.HaveEmail: mailBoxHaveEmail(); break;
					case MailBoxStatus.NoEmailChoose: chooseMailBox(); break;
					case MailBoxStatus.HaveEmailChoose: chooseMailBox(); break;
				}
			}
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			// Awake needs the children bound by ConstructFromXML; it also creates _mailBoxSa
			// through the buildingLevel setter, which the HaveEmail switch below needs.
			Awake();

			depot.onClick.Add(openDepot);
			// Update runs every frame until onDestroy removes it.
			Timers.inst.AddUpdate(Update);
			if(DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("email", null))
			{
				if (DataHandler<LocalEmailDataHandler>.Instance.getShowEmailList().Count > 0 ||
				   DataHandler<EmailDataHandler>.Instance.getShowEmailList().Count > 0)
				{
					mailBoxStatus = MailBoxStatus.HaveEmail;
				}
			}
		}

		public override void Dispose()
		{
			// Cleanup runs before base.Dispose so mailBoxButton and its graph are still reachable.
			onDestroy();

			depot.onClick.Remove(openDepot);
			mailBoxButton.onClick.Remove(openEmailBox);

			base.Dispose();
		}

		private void Awake()
		{
			mailBoxButton.onClick.Add(openEmailBox);
			var level = DataHandler<UserDataHandler>.Instance.GameUserData.npcLevel;
			// The level is capped at 6; for example, npcLevel 9 gives 6.
			buildingLevel = Mathf.Min(6, level);
		}

		public void reloadBuildingLevel()
		{
			var levelText = ObjectConvert.toString(_buildingLevel);
			levelStatus.selectedPage = levelText;
			depot.levelStatus.selectedPage = levelText;
			mailBoxButton.levelStatus.selectedPage = levelText;
		}

		private void Update(object param = null)
		{
			if (mailBoxStatus == MailBoxStatus.Delivery)
			{
				_currentDelay += Time.deltaTime;

				// _delay was set by mailDelivery; the comparison is strict, so the switch happens
				// on the first frame past it.
				if (_currentDelay > _delay)
				{
					mailBoxStatus = MailBoxStatus.HaveEmail;
				}
			}
		}

		//析构函数
		private void onDestroy()
		{
			Timers.inst.Remove(Update);
			mailBoxButton.emailBoxGraph.SetNativeObject(null);
		}

		/// <summary>
		/// A depot click leaves a choose state and goes back to the matching idle state; other
		/// states are unchanged.
		/// </summary>
		private void openDepot()
		{
			if (mailBoxStatus == MailBoxStatus.NoEmailChoose)
			{
				mailBoxStatus = MailBoxStatus.None;
			}
			else if (mailBoxStatus == MailBoxStatus.HaveEmailChoose)
			{
				mailBoxStatus = MailBoxStatus.HaveEmail;
			}
		}

		/// <summary>
		/// The status changes first; the email window opens on every click, whatever the state.
		/// </summary>
		private void openEmailBox()
		{
			if (mailBoxStatus == MailBoxStatus.None)
			{
				mailBoxStatus = MailBoxStatus.NoEmailChoose;
			}
			else if (mailBoxStatus == MailBoxStatus.HaveEmail)
			{
				mailBoxStatus = MailBoxStatus.HaveEmailChoose;
			}

			SingletonData<PopupManager>.Instance.ShowWindow<EmailBoxWindow>();
		}

		private void mailBoxNone()
		{
			_mailBoxSa.setAnimation("hold1", true);
		}

		private void mailDelivery()
		{
			// The value returned by the non-looping animation call becomes the threshold that
			// Update compares with accumulated deltaTime.
			_delay = _mailBoxSa.setAnimation("hold2", false);
		}

		private void mailBoxHaveEmail()
		{
			_mailBoxSa.setAnimation("hold3", true);
		}

		private void chooseMailBox()
		{
			if (mailBoxStatus == MailBoxStatus.NoEmailChoose)
			{
				_mailBoxSa.setAnimation("choose1", false);
			}
			else if (mailBoxStatus == MailBoxStatus.HaveEmailChoose)
			{
				_mailBoxSa.setAnimation("choose2", false);
			}
		}

		/// <summary>
		/// Selects the depot, dims the mailbox icon by -0.2 and restores the depot icon to 0;
		/// playEmailBoxAnimation does the mirror image.
		/// </summary>
		public void playDetopAnimation()
		{
			depotAnimation.Play();
			mailBoxButton.selected = false;
			depot.selected = true;
			FairyGUIChild.adjustIconBrightness(mailBoxButton, -0.2f);
			FairyGUIChild.adjustIconBrightness(depot, 0f);
		}

		public void playEmailBoxAnimation()
		{
			emailBoxAniamtion.Play();
			mailBoxButton.selected = true;
			depot.selected = false;
			FairyGUIChild.adjustIconBrightness(mailBoxButton, 0f);
			FairyGUIChild.adjustIconBrightness(depot, -0.2f);
		}

		/// <summary>
		/// Forces HaveEmailChoose without opening the window; if the status is already
		/// HaveEmailChoose, nothing happens.
		/// </summary>
		public void setChooseMailStatus()
		{
			mailBoxStatus = MailBoxStatus.HaveEmailChoose;
		}

		public static MantoGroundNode CreateInstance()
		{
			return (MantoGroundNode)UIPackage.CreateObject("EducationUI", "MantoGroundNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child and transition indices must match the order in the package layout.
			levelStatus = GetControllerAt(0);
			depot = (DepotBtn)GetChildAt(0);
			ground = (MantoTopBar)GetChildAt(1);
			mailBoxButton = (MailBoxButton)GetChildAt(2);
			tipsBg = (GImage)GetChildAt(3);
			tips = (GTextField)GetChildAt(4);
			productProgressBar = (GProgressBar)GetChildAt(5);
			productIcon = (GImage)GetChildAt(6);
			oreProgressBar = (GProgressBar)GetChildAt(7);
			oreIcon = (GImage)GetChildAt(8);
			emailBoxAniamtion = GetTransitionAt(0);
			depotAnimation = GetTransitionAt(1);
		}
	}
}

/*
 * Drives a manto's unlock panel. For a locked entry it shows the product icon, the id and the
 * unlock cost, and it switches the status controller between the normal, locked and come-soon
 * pages. Assigning a locked MantoData runs Reload, which resolves the icon and the cost through
 * config lookups and then calls ReloadStatus. Notifications keep the cost colour and the mileage
 * reward button current, and they are unregistered on Dispose. The come-soon flag blocks status
 * and resource-driven refreshes.
 */
using FairyGUI;
using FairyGUI.Utils;
using Spine.Unity;

namespace EducationUI
{
	public class MantoUnlockBtn : FairyGUI.GComponent
	{
		public bool IsComeSoon;

		/// <summary>
		/// Page indices of the status controller.
		/// </summary>
		private const int normal = 0;
		private const int locked = 1;
		private const int comeSoon = 2;

		private ObjectKeyCount _cost;

		MantoData _mantoData;

		public Controller status;
		public GImage bg;
		public PropsChangeCellNode propsChangeNode;
		public GTextField previewLabel;
		public GLoader iconNode;
		public GTextField mantoIdLabel;
		public MantoUnlockCostNode costNode;
		public GTextField contentLabel;
		public GTextField levelLabel;
		public GButton unlockBtn;
		public MantoRewardBtn rewardBtn;
		public GTextField comeSoonLaebl;
		public Transition alertTra;
		public const string URL = "ui://i5c3g3lst7fltaditu";

		public MantoData MantoData
		{
			get
			{
				return _mantoData;
			}
			set {
				_mantoData = value;
				// Only a non-null, Locked entry triggers Reload; any other value is stored without
				// refreshing the view.
				if (!_mantoData.isNull() && _mantoData.Status == MantoStatus.Locked)
				{
					Reload();
				}
			}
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

		SkeletonAnimation _rewardBtnSa;

		void Awake()
		{
			_rewardBtnSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_298", 2f, rewardBtn.saGrap);
			_rewardBtnSa.setAnimation("ui1", true);

			ReloadRewardBtnView();
			
			this.rewardBtn.onClick.Add(GetRewardEvent); 
			GameLib.NotificationCenter.NotificationCenter.Default.Register("ResourceDataReload", this, msg =>
			{
				if (IsComeSoon)
				{
					return;
				}
				
				// Skips notifications that arrive after the display object is gone.
				if (this.displayObject == null || this.displayObject.isDisposed)
					return;
				
				CostUI();
			});
            GameLib.NotificationCenter.NotificationCenter.Default.Register("UnlockSystemReloadData", this, msg =>
            {
				if (this.displayObject == null || this.displayObject.isDisposed)
					return;
				
				// Both unlock-system cases below apply only while the bound entry is still locked.
				if (_mantoData.isNull() || _mantoData.Status != MantoStatus.Locked)
				{
					return;
				}
				
				string type = msg.Source.toString();

				// Status refreshes on unlock-system changes of type "manto".
				if (type == "manto")
				{
					ReloadStatus();
				}

                if (type == "mantoMileageRewards")
					ReloadRewardBtnView();
            });
            GameLib.NotificationCenter.NotificationCenter.Default.Register("MantoMileageReload", this, a =>
            {
                 ReloadRewardBtnView(); 
            });
		}
		
		void ReloadRewardBtnView()
		{
			// The reward button shows once the unlock system opens the mileage rewards; its Spine
			// animation is "ui2" when a completed mileage reward is unclaimed, otherwise "ui1".
			rewardBtn.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("mantoMileageRewards");
			MileageRewardClaimData m = DataHandler<MantoDataHandler>.Instance.MileageRewardData.GetMileageRewardClaimData();
			if (m != null && m.Completed && !m.Claimed)
			{
				_rewardBtnSa.setAnimation("ui2", true);
			}
			else
			{
				_rewardBtnSa.setAnimation("ui1", true);
			}
		}

		void OnDestroy()
		{
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("MantoMileageReload",this);
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this);
		}

		void Reload()
		{
			// Icon lookup chain: oreLine gives the product line config, its ObjectKey gives an
			// object config, and its Fid gives the ore config whose DropUrl becomes the icon.
			var productLineConfig = DataHandler<ProductLineDataHandler>.Instance.GetConfigData(_mantoData.oreLine);
			var objectConfig =
				ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(productLineConfig.ObjectKey);
			var config = DataHandler<OreDataHandler>.Instance.GetConfigData(objectConfig.Fid);
			iconNode.icon = config.DropUrl;
			mantoIdLabel.text = _mantoData.id.toString();

			// Only the first cost of the unlock cost set is shown and checked. _cost stays null
			// until Reload runs, and CostUI returns early in that case.
			_cost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_mantoData.config.UnlockCostId);
			var item = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_cost.Key);
			costNode.costIcon.url = item.FullUrl;
			ReloadStatus();
		}

		void ReloadStatus()
		{
			if (IsComeSoon)
			{
				return;
			}
			
			// Unlocked shows the cost on the normal page; locked shows the required player level.
			bool isUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("manto", _mantoData.id.toString());
			if (isUnlocked)
			{
				status.selectedIndex = normal;
				CostUI();
			}
			else
			{
				status.selectedIndex = locked;
				UnlockConditionConfig unlockCondition = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockConditionConfig("manto", MantoData.id);
				levelLabel.text = string.Format(Common.LocalizedStringForKey("player Lv.{0}"), unlockCondition.Level);
			}
		}

		void CostUI()
		{
			if (_mantoData.isNull() || _mantoData.Status != MantoStatus.Locked)
			{
				return;
			}
			if (_cost == null)
			{
				return;
			}
			// Enough means CheckEnough reports NO_ERROR. A shortfall wraps the count in a red
			// colour tag, and the alert transition loops only while the cost is affordable.
			bool isEnough = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(_cost) == ServerErrorCode.NO_ERROR;
			string countText = _cost.Count.toMPString();
			string showText = isEnough ? countText : "[color=#ff2a00]" + countText + "[/color]";
			costNode.costLabel.text = showText;
			if (isEnough)
			{
				this.alertTra.Play(-1, 0, null);
			}
			else
			{
				this.alertTra.Stop();
			}
		}

		void GetRewardEvent()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<MantoRewardWindow>();
		}
        /// <summary>
        /// Passing true selects the come-soon page with a fixed id label. Passing false only clears
        /// the flag and leaves the page as it is until ReloadStatus runs.
        /// </summary>
        public void ReloadComeSoon(bool isComeSoon)
        {
			IsComeSoon = isComeSoon;
			if (isComeSoon)
			{
				status.selectedIndex = comeSoon;
				mantoIdLabel.text = 27.toString();
			}
        }

		public static MantoUnlockBtn CreateInstance()
		{
			return (MantoUnlockBtn)UIPackage.CreateObject("EducationUI", "MantoUnlockBtn");
		}

		/// <summary>
		/// Children 1 and 7 are not bound; the other indices must match the package layout.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			propsChangeNode = (PropsChangeCellNode)GetChildAt(2);
			previewLabel = (GTextField)GetChildAt(3);
			iconNode = (GLoader)GetChildAt(4);
			mantoIdLabel = (GTextField)GetChildAt(5);
			costNode = (MantoUnlockCostNode)GetChildAt(6);
			contentLabel = (GTextField)GetChildAt(8);
			levelLabel = (GTextField)GetChildAt(9);
			unlockBtn = (GButton)GetChildAt(10);
			rewardBtn = (MantoRewardBtn)GetChildAt(11);
			comeSoonLaebl = (GTextField)GetChildAt(12);
			alertTra = GetTransitionAt(0);
		}
	}
}

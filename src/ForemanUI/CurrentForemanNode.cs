  /*
   * Panel for the foreman assigned to one manto; setting MantoData reloads it by looking up the
   * foreman by the manto's id. With no foreman the status page is none. Otherwise the panel shows
   * the name, the mining and idle speeds, the avatar, the cooldown and the button layout. Removal
   * is sent through ForemanDataHandler, and the panel stays untouchable until the
   * RemoveForemanResult notification arrives. Dispose unregisters both notifications.
   */
  using UnityEngine;
  using FairyGUI;
  using CommonUI;
  using GameLib.NotificationCenter;

namespace ForemanUI
{
	public class CurrentForemanNode : GComponent
	{
		public bool isAddForeman = false;

		private MantoData _mantoData;
		public MantoData MantoData
		{
			get {
				return this._mantoData;
			}
			set {
				// Assigning a manto always triggers a full Reload.
				this._mantoData = value;
				this.Reload ();
			}
		}
		
		private ForemanData _foremanData;
		public ForemanData foremanData
		{
			get {
				return this._foremanData;
			}
			set {
				this._foremanData = value;
			}
		}
		public Controller status;
		public GImage background;
		public AssignForemanButton assignButton;
		public GTextField assignTipsLabel;
		public GComponent avatar;
		public GTextField nameLabel;
		public GGroup nameGrounp;
		public GComponent confirmAniNode;
		public GImage activeSkillIcon;
		public GRichTextField activeSkillInfo;
		public ForemanCdNode cooldownNode;
		public CurrentButtons currentButtons;

		public const string URL = "ui://i08k0kn7nb7o4";

		public static CurrentForemanNode CreateInstance()
		{
			return (CurrentForemanNode)UIPackage.CreateObject("ForemanUI", "CurrentForemanNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = this.GetControllerAt(0);
			background = (GImage)this.GetChildAt(0);
			assignButton = (AssignForemanButton)this.GetChildAt(1);
			assignTipsLabel = (GTextField)this.GetChildAt(2);
			avatar = (GComponent)this.GetChildAt(3);
			nameLabel = (GTextField)this.GetChildAt(4);
			nameGrounp = (GGroup)this.GetChildAt(5);
			confirmAniNode = (GComponent)this.GetChildAt(6);
			// Children 7 and 10 are not bound to fields.
			activeSkillIcon = (GImage)this.GetChildAt(8);
			activeSkillInfo = (GRichTextField)this.GetChildAt(9);
			cooldownNode = (ForemanCdNode)this.GetChildAt(11);
			currentButtons = (CurrentButtons)this.GetChildAt(12);
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}
		
		public override void Dispose ()
		{
			OnDestroy();
			base.Dispose ();
		}
		void Awake ()
		{
			currentButtons.knockOffButton.onClick.Add(RemoveBtnEvent);
			currentButtons.improveBtn.onClick.Add(this.improveBtnEvent);
			this.avatar.touchable = false;

			NotificationCenter.Default.Register ("RemoveForemanResult", this, (NotificationMessage msg) => {
				this.touchable = true;
			});
			NotificationCenter.Default.Register ("AssignForemanResult", this, (NotificationMessage msg) => {
				if(!this.isAddForeman) {
					this.isAddForeman = true;
				}
			});
		}

		void OnDestroy ()
		{
			NotificationCenter.Default.RemoveRegister("RemoveForemanResult", this, null);
			NotificationCenter.Default.RemoveRegister("AssignForemanResult", this, null);
		}

		private void Reload()
		{
			foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(_mantoData.id);
			// Each reload clears isAddForeman; the AssignForemanResult notification sets it back
			// to true.
			this.isAddForeman = false;
			if(foremanData == null) {
				this.status.selectedPage = "none";
				// The cooldown node is cleared too, so it stops showing the previous foreman.
				this.cooldownNode.foremanData = null;
				return;
			}

			this.nameLabel.text = Common.LocalizedStringForKey(this.foremanData.GetObjectData.Title);
			// With OreSpeedRate 2 and a rate of 0, the text is just the mining speed line. A
			// nonzero rate adds a second line with the rate formatted by toMPString and the
			// localized MINS label.
			int rate = this.foremanData.PassiveAbilitySkillCountInMinute;
			string str = string.Format(Common.LocalizedStringForKey("Mining Speed X{0}"), this.foremanData.OreSpeedRate);
			if(rate != 0) {
				str = str + "\n" + string.Format(Common.LocalizedStringForKey("idle speed: {0}/{1}"), ObjectConvert.toMPString(rate), Common.LocalizedStringForKey("MINS"));
			}
			this.activeSkillInfo.text = str;
			this.status.selectedPage = "added";

			ForemanAvatarNode avatarNode = this.avatar as ForemanAvatarNode;
			avatarNode.reload(_foremanData);

			cooldownNode.foremanData = foremanData;
			bool shortcutUpgradeCowboyUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("shortcutUpgradeCowboy");
			// When the shortcut upgrade system is unlocked the buttons page is none; otherwise
			// only the assign layout shows.
			this.currentButtons.status.selectedPage =  shortcutUpgradeCowboyUnlock ? "none" : "onlyAssign";
		}

		private void RemoveBtnEvent()
		{
			ServerErrorCode code = DataHandler<ForemanDataHandler>.Instance.WebRemoveForeman(_mantoData.id, _foremanData.Id);
			// On a failed call the error is handled and the panel stays touchable. On success,
			// touch is blocked until the removal result notification re-enables it.
			if(code != ServerErrorCode.IS_SUCC) {
				PopupManager.ProcessErrorCode(code);
				return;
			}
			this.touchable = false;
		}

		private void improveBtnEvent ()
		{
			CowboyPromoteWindow window = new CowboyPromoteWindow(this._foremanData, null, true);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}
	}
}

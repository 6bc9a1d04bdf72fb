using FairyGUI;

namespace AllianceUI
{
	/// <summary>
	/// The alliance form: on the "create" page a new alliance is made for the creation cost, on
	/// the "setting" page the player's alliance is changed (its name stays). The emblem button
	/// opens the emblem picker, whose choice AllianceCreateWindow writes back to symbol.
	/// </summary>
	public class AllianceCreateNode : GComponent
	{
		public const string URL = "ui://r7qfpu7elw7h7";

		public const string StatusCreate = "create";
		public const string StatusSetting = "setting";

		public int symbol;

		public Controller status;

		public GLabel bg;

		public GButton closeButton;

		public GButton allianceIcon;

		public GTextInput nameInput;

		public GTextInput descInput;

		public AllianceCreateTypeNode joinTypeNode;

		public AllianceCreateTypeNode levelNode;

		public GButton createBtn;

		public GButton saveBtn;




		public AllianceCreateNode()
		{
		}



		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.awake();
		}



		private void awake()
		{
			this.joinTypeNode.setType = AllianceSetType.Join;
			this.levelNode.setType = AllianceSetType.NeedLevel;
			this.allianceIcon.onClick.Add(new EventCallback0(this.allianceIconEvent));
			this.createBtn.onClick.Add(new EventCallback0(this.createBtnEvent));
			this.saveBtn.onClick.Add(new EventCallback0(this.saveBtnEvent));
			this.reload();
		}



		public override void Dispose()
		{
			this.allianceIcon.onClick.Remove(new EventCallback0(this.allianceIconEvent));
			this.createBtn.onClick.Remove(new EventCallback0(this.createBtnEvent));
			this.saveBtn.onClick.Remove(new EventCallback0(this.saveBtnEvent));
			base.Dispose();
		}



		/// <summary>
		/// A member sees the alliance's settings on the "setting" page; anyone else gets an empty
		/// form on the "create" page, with the first emblem (1, as the emblem list numbers them),
		/// open joining and level 1.
		/// </summary>
		public void reload()
		{
			AllianceDataHandler instance = DataHandler<AllianceDataHandler>.Instance;
			if (instance.HadAlliance)
			{
				AllianceData data = instance.MyAllianceData;
				this.status.selectedPage = StatusSetting;
				this.nameInput.text = data.Name;
				this.descInput.text = data.Desc;
				this.symbol = data.SymbolIconId;
				this.joinTypeNode.desIndex = (int)data.JoinType;
				this.joinTypeNode.changeTypeCopy(data.JoinType);
				this.levelNode.setLevel(data.MinLevel);
			}
			else
			{
				this.status.selectedPage = StatusCreate;
				this.nameInput.text = string.Empty;
				this.descInput.text = string.Empty;
				this.symbol = 1;
				this.joinTypeNode.desIndex = (int)AllianceJoinType.Join;
				this.joinTypeNode.changeTypeCopy(AllianceJoinType.Join);
				this.levelNode.setLevel(1);
			}
			this.allianceIcon.icon = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", this.symbol));
			this.refreshCreateBtnStatus();
		}



		/// <summary>
		/// The create button shows the creation cost and is grayed while the player cannot pay it.
		/// </summary>
		public void refreshCreateBtnStatus()
		{
			int costId = DataHandler<AllianceDataHandler>.Instance.AllianceConfigData.CreateCostId;
			this.createBtn.title = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId).Count.toString(null);
			this.createBtn.grayed = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costId) != ServerErrorCode.NO_ERROR;
		}



		private void allianceIconEvent()
		{
			AllianceSymbolWindow window = new AllianceSymbolWindow(this.symbol);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}



		/// <summary>
		/// The window closes on AllianceCreateNotification; a cost the player cannot pay is shown
		/// through the usual lack popup.
		/// </summary>
		private void createBtnEvent()
		{
			AllianceDataHandler instance = DataHandler<AllianceDataHandler>.Instance;
			ServerErrorCode errorCode = instance.CreateAlliance(this.nameInput.text, this.descInput.text, this.symbol, this.joinTypeNode.getType(), this.levelNode.level);
			if (errorCode != ServerErrorCode.NO_ERROR)
			{
				PopupManager.ProcessErrorCode(errorCode, instance.AllianceConfigData.CreateCostId, null);
			}
		}



		/// <summary>
		/// The window is made untouchable until AllianceModifySettingsNotification gives it back.
		/// </summary>
		private void saveBtnEvent()
		{
			AllianceDataHandler instance = DataHandler<AllianceDataHandler>.Instance;
			ServerErrorCode errorCode = instance.ModifyAlliance(instance.MyAllianceData.AllianceId, this.descInput.text, this.symbol, this.joinTypeNode.getType(), this.levelNode.level);
			if (errorCode != ServerErrorCode.NO_ERROR)
			{
				PopupManager.ProcessErrorCode(errorCode, 0, null);
				return;
			}
			base.parent.touchable = false;
		}



		public new static AllianceCreateNode CreateInstance()
		{
			return (AllianceCreateNode)UIPackage.CreateObject("AllianceUI", "AllianceCreateNode");
		}



		/// <summary>
		/// AllianceCreateTypeNode must be registered before this node is created, or the casts
		/// fail.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			this.bg = (GLabel)base.GetChildAt(0);
			this.closeButton = (GButton)base.GetChildAt(1);
			this.allianceIcon = (GButton)base.GetChildAt(2);
			this.nameInput = (GTextInput)base.GetChildAt(3);
			this.descInput = (GTextInput)base.GetChildAt(4);
			this.joinTypeNode = (AllianceCreateTypeNode)base.GetChildAt(5);
			this.levelNode = (AllianceCreateTypeNode)base.GetChildAt(6);
			this.createBtn = (GButton)base.GetChildAt(7);
			this.saveBtn = (GButton)base.GetChildAt(8);
		}
	}
}

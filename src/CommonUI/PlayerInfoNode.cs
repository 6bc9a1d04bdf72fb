/*
 * Shows a player's avatar, name and level. Assigning `PlayerData` stores the data and refreshes
 * the view straight away. The same name and level text goes into both a left and a right pair of
 * labels; the `status` controller is never changed here.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class PlayerInfoNode : GComponent {
		private PlayerData _playerData;
		
		public Controller status;
		
		public FairyGUI.GImage background;
		
		public AvatarNode avatarNode;
		
		public FairyGUI.GTextField leftNameLabel;
		
		public FairyGUI.GTextField leftLevelLabel;
		
		public FairyGUI.GTextField rightNameLabel;
		
		public FairyGUI.GTextField rightLevelLabel;
		
		public const string URL = "ui://qplaitbvjbtj1m";
		
		public PlayerData PlayerData {
			get {
				return _playerData;
			}
			// The setter refreshes on every assignment, including when the same object is assigned
			// again.
			set {
				this._playerData = value;
				Reload();
			}
		}
		
		private void Reload() {
			// Null leaves the labels and avatar showing the previous player.
			if ((_playerData == null)) {
				return;
			}
			// The avatar's flag is true only when `vipLevel` is above 0.
			this.avatarNode.Reload(_playerData, (_playerData.vipLevel > 0));
			this.leftLevelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}"), _playerData.userLevel);
			this.leftNameLabel.text = _playerData.userName;
			// The right pair copies the left pair's finished text, so both pairs always show the
			// same thing.
			this.rightLevelLabel.text = this.leftLevelLabel.text;
			this.rightNameLabel.text = this.leftNameLabel.text;
		}
		
		public static PlayerInfoNode CreateInstance() {
			return ((PlayerInfoNode)(UIPackage.CreateObject("CommonUI", "PlayerInfoNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.status = this.GetControllerAt(0);
			this.background = ((FairyGUI.GImage)(this.GetChildAt(0)));
			this.avatarNode = ((AvatarNode)(this.GetChildAt(1)));
			this.leftNameLabel = ((FairyGUI.GTextField)(this.GetChildAt(2)));
			this.leftLevelLabel = ((FairyGUI.GTextField)(this.GetChildAt(3)));
			this.rightNameLabel = ((FairyGUI.GTextField)(this.GetChildAt(4)));
			this.rightLevelLabel = ((FairyGUI.GTextField)(this.GetChildAt(5)));
		}
	}
}

/*
 * Shows a speed-up prop's icon and rate text. It has two write-only entry points. Setting `Config`
 * shows the prop described by an object config, using the prop config cached under its `Fid`.
 * Setting `PropConfig` shows a preview with the next rate text. Each setter stores its value and
 * refreshes straight away.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	
	public partial class SpeedUpPropsIconNode : GLabel {
		private ObjectConfig _config;
		
		private SpeedUpPropsConfig _propConfig;
		
		public Controller colorStatus;
		
		public GLoader bg;
		
		public FairyGUI.GTextField rateLabel;
		
		public const string URL = "ui://qplaitbvdacbtafx";
		
		public ObjectConfig Config {
			set {
				this._config = value;
				Reload();
			}
		}
		
		public SpeedUpPropsConfig PropConfig {
			set {
				this._propConfig = value;
				ReloadPreview();
			}
		}
		
		private void Reload() {
			// Only configs of type "speedUpProps" are shown; a null config or any other type
			// leaves the icon and text as they were.
			if ((ObjectConvert.isNull(this._config) || (this._config.Type != "speedUpProps"))) {
				return;
			}
			SpeedUpPropsConfig config = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheConfig(this._config.Fid);
			this.bg.icon = this._config.FullUrl;
			this.rateLabel.text = config.IconRateText;
			// For the prop config with id 6, the rate label is hidden and emptied; every other id
			// shows its `IconRateText`.
			this.rateLabel.visible = (config.Id != 6);
			if ((config.Id == 6)) {
				this.rateLabel.text = string.Empty;
			}
		}
		
		private void ReloadPreview() {
			// Unlike `Reload`, this path does no null or type check before reading the prop
			// config.
			this.bg.icon = this._propConfig.ObjectConfig.FullUrl;
			this.rateLabel.text = this._propConfig.NextIconRateText;
		}
		
		public static SpeedUpPropsIconNode CreateInstance() {
			return ((SpeedUpPropsIconNode)(UIPackage.CreateObject("CommonUI", "SpeedUpPropsIconNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			// The `colorStatus` controller is bound but not changed in this class.
			this.colorStatus = this.GetControllerAt(0);
			this.bg = ((GLoader)(this.GetChildAt(0)));
			this.rateLabel = ((FairyGUI.GTextField)(this.GetChildAt(1)));
		}
	}
}

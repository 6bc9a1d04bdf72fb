/*This is a generated file, you can modify all of this*/
namespace Battle{
	/// <summary>
	/// EquipmentSkillIconNode
	/// </summary>
	public class EquipmentSkillIconNode : FairyGUI.GComponent
	{
		private EquipmentSkillType _type;
		public int equipmentSkillId;
		private string _iconUrl;
		public const string URL = "ui://14mji3uqtr261h";

		public FairyGUI.Controller buffStatus;
		public FairyGUI.GLoader bg;
		public FairyGUI.GLoader iconSprite;
		public FairyGUI.GGroup iconGroup;
		public FairyGUI.GGraph mask;
		public FairyGUI.Transition animation;
		public EquipmentSkillIconNode()
		{
		}
		/// <summary>
		/// The setter only stores the value, and nothing in this class reads _type except this
		/// getter.
		/// </summary>
		public EquipmentSkillType type
		{
			get { return _type; }
			set
			{
				if(_type == value){
					return;
				}
				_type = value;
			}
		}

		/// <summary>
		/// Pushes the URL to iconSprite only on change. Since _iconUrl starts null, setting null
		/// first leaves the loader untouched.
		/// </summary>
		public string IconUrl
		{
			get{return _iconUrl;}
			set
			{
				if (_iconUrl == value)
				{
					return;
				}
				_iconUrl = value;
				iconSprite.url = _iconUrl;
			}
		}

		public static EquipmentSkillIconNode CreateInstance()
		{
			return (EquipmentSkillIconNode)FairyGUI.UIPackage.CreateObject("Battle", "EquipmentSkillIconNode");
		}

		/// <summary>
		/// Fields are bound by controller, child and transition index. The direct casts throw if
		/// the package layout puts a different object type at these indices.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.buffStatus = this.GetControllerAt(0);
			this.bg = (FairyGUI.GLoader)this.GetChildAt(0);
			this.iconSprite = (FairyGUI.GLoader)this.GetChildAt(1);
			this.iconGroup = (FairyGUI.GGroup)this.GetChildAt(2);
			this.mask = (FairyGUI.GGraph)this.GetChildAt(3);
			this.animation = this.GetTransitionAt(0);
		}
	}
}

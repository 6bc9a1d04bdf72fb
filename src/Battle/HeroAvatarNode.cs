/*This is a generated file, you can modify all of this*/
namespace Battle{
	/// <summary>
	/// HeroAvatarNode
	/// </summary>
	public class HeroAvatarNode : FairyGUI.GComponent
	{
		private int _grade;
		private int _level;
		private string _iconUrl;
		public const string URL = "ui://14mji3uqjla37";

		public FairyGUI.Controller status;
		public FairyGUI.GComponent iconNode;
		public FairyGUI.GImage deathIcon;
		public FairyGUI.GImage coverIcon;
		public HeroAvatarNode()
		{
		}
		/// <summary>
		/// On change, redraws the stars through starNode.reload. This needs iconNode to be a
		/// CommonUI.ForemanAvatarNode; otherwise the as-cast gives null and the member access
		/// throws. _grade starts at 0, so setting 0 first does not refresh.
		/// </summary>
		public int Grade
		{
			get { return _grade; }
			set
			{
				if (_grade == value)
				{
					return;
				}
				_grade = value;
				var node = iconNode as CommonUI.ForemanAvatarNode;
				node.starNode.reload(_grade);
			}
		}
		/// <summary>
		/// Same pattern as Grade: the level text is written only when the value changes, and the
		/// setter needs the ForemanAvatarNode.
		/// </summary>
		public int Level
		{
			get { return _level; }
			set
			{
				if (_level == value)
				{
					return ;
				}
				_level = value;
				var node = iconNode as CommonUI.ForemanAvatarNode;

				node.levelNode.text = _level.toString();
            }
		}

		public string IconURL
		{
			get { return _iconUrl; }
			set
			{
				if (_iconUrl == value)
				{
					return;
				}
				_iconUrl = value;
				var node = iconNode as CommonUI.ForemanAvatarNode;
				node.avatarIcon.url = _iconUrl;
			}
		}
		
		/// <summary>
		/// Applies the scale, then gives the level node's scaleX the same sign as this node's
		/// scaleX and keeps its size. Example: for UpdateScale(-1, 1) with a level scaleX of 0.8,
		/// the level scaleX becomes -0.8.
		/// </summary>
		public void UpdateScale(float scalex,float scaley)
		{
			scale = new UnityEngine.Vector2(scalex,scaley);
			
			var node = iconNode as CommonUI.ForemanAvatarNode;
			var levelScale = node.levelNode.scaleX;
			if( scaleX >= 0f )
			{
				if( levelScale < 0 )
				{
					levelScale = levelScale * -1;
				}
			}
			else
			{
				if( levelScale >= 0 )
				{
					levelScale = levelScale * -1;
				}
			}
			node.levelNode.scaleX = levelScale;
		}
		public static HeroAvatarNode CreateInstance()
		{
			return (HeroAvatarNode)FairyGUI.UIPackage.CreateObject("Battle", "HeroAvatarNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.status = this.GetControllerAt(0);
			this.iconNode = (FairyGUI.GComponent)this.GetChildAt(0);
			this.deathIcon = (FairyGUI.GImage)this.GetChildAt(1);
			this.coverIcon = (FairyGUI.GImage)this.GetChildAt(2);
		}
	}
}

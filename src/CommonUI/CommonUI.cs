/*
 * Declares the child fields and package URL of thirteen CommonUI components as the other halves of
 * their partial classes. Each class's ConstructFromXML fills these fields by child index. Every
 * URL constant here is also the key CommonUIBinder.BindAll registers for the same class, so the
 * two must change together.
 */
using FairyGUI;
	
namespace CommonUI
{
	public partial class AvatarNode : GButton
	{
		public GImage background;
		public GLoader avatar;
		public GImage border;
		public GGraph levelUpEffect;
		/// <summary>
		/// Bound in AvatarNode.ConstructFromXML from child index 4.
		/// </summary>
		public VipIconNode vipNode;
		public const string URL = "ui://qplaitbvjbtj1o";
	}
	public partial class CommonBattleRewardNode : GLabel
	{
		public Controller status;
		/// <summary>
		/// Its pages are named by object type strings.
		/// </summary>
		public Controller type;
		public GImage bg;
		public GGraph stayGraph;
		public CommonRewardCellNode resourceNode;
		public GTextField countLabel;
		public const string URL = "ui://qplaitbvlemhtadp";
	}
	public partial class CommonInfoNode : GComponent
	{
		public Controller type;
		public GImage Bg;
		public GImage weaponBg;
		public CommonRewardCellNode resourceNode;
		public EquipmentLevelNode levelNode;
		public const string URL = "ui://qplaitbvqklxtaef";
	}
	public partial class CommonNameNode : GLabel
	{
		public Controller status;
		/// <summary>
		/// Bound but never set by reloadView.
		/// </summary>
		public Controller lengthStatus;
		public GImage FBFriendIcon;
		public GImage FriendIcon;
		public GGraph nameTempNode;
		public const string URL = "ui://qplaitbvcryjta90";
	}
	public partial class CommonRewardCellNode : GComponent
	{
		/// <summary>
		/// Pages are named by object type, plus foodGrade, foodExp and foodSkill, which reload
		/// selects for food.
		/// </summary>
		public Controller type;
		public ForemanAvatarNode foremanNode;
		public SpeedUpPropsIconNode speedUpPropsNode;
		public GLoader iconSprite;
		public StarGradeNode starNode;
		public CowboyPackGradeNode packStarNode;
		public const string URL = "ui://qplaitbva5adtag7";
	}
	public partial class CommonRewardInfoNode : GComponent
	{
		public Controller bgStatus;
		public GImage Bg;
		public CommonRewardCellNode resourceNode;
		public GTextField countLabel;
		public const string URL = "ui://qplaitbvi3xstae3";
	}
	public partial class CommonRewardNode : GLabel
	{
		public Controller bgStatus;
		public GImage background;
		public CommonRewardCellNode resourceNode;
		public GTextField countLabel;
		public const string URL = "ui://qplaitbvqbwfta86";
	}
	public partial class ConfirmAniNode : GComponent
	{
		public GTextField tipsLabel;
		/// <summary>
		/// Played by ConfirmAniNode.playAni; its "hide" hook hides the node.
		/// </summary>
		public Transition showAni;
		public const string URL = "ui://qplaitbvfgkbta8b";
	}
	public partial class CowboyInfoNode : GComponent
	{
		public ForemanAvatarNode avatarNode;
		public EquipmentNode weaponIconNode;
		public EquipmentNode armorIconNode;
		public const string URL = "ui://qplaitbvtr7xtaa5";
	}
	public partial class EffectPoolNode : GComponent
	{
		/// <summary>
		/// Host for the Spine animation built when EffectPoolNode.fileName is set.
		/// </summary>
		public GGraph graph;
		public const string URL = "ui://qplaitbvpfu6ta7r";
	}
	public partial class EquipCellNode : GComponent
	{
		public GImage bg;
		public GLoader equipIcon;
		public StarGradeNode starNode;
		public EquipmentLevelNode levelNode;
		public const string URL = "ui://qplaitbv7r2ztaaf";
	}
	public partial class EquipmentLevelNode : GLabel
	{
		/// <summary>
		/// reload selects one of the pages bg1 to bg5.
		/// </summary>
		public Controller bgStatus;
		public GLoader bg;
		public GGraph saGraph;
		public const string URL = "ui://qplaitbvl8x1tabw";
	}
	public partial class ForemanEquipmentNode : GComponent
	{
		/// <summary>
		/// reloadData selects page "none" or "haveCowboy".
		/// </summary>
		public Controller status;
		public EquipmentNode weaponNode;
		public ForemanAvatarNode foremanNode;
		public EquipmentNode armorNode;
		public const string URL = "ui://qplaitbvurcktabv";
	}
}

/*
 * Typed wrappers for the train orders package. Each class stores its package URL, creates itself
 * through UIPackage.CreateObject, and binds children to fields by index in ConstructFromXML.
 * TrainOrdersUIBinder.BindAll maps these URLs, and it must run first so that CreateInstance and
 * the typed child cast in TrainOrdersNode succeed. Many classes skip leading children, so each
 * index must match the child order saved in the package.
 */
using FairyGUI;

namespace TrainOrdersUI
{
	public class ContributionsContentNode : GComponent
	{
		public GList elseList;
		public GList topList;
		public const string URL = "ui://nnsyhaj0m07ui";

		public static ContributionsContentNode CreateInstance()
		{
			return (ContributionsContentNode)UIPackage.CreateObject("TrainOrdersUI", "ContributionsContentNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// elseList is child 0 and topList child 1, so topList is drawn above elseList.
			elseList = (GList)GetChildAt(0);
			topList = (GList)GetChildAt(1);
		}
	}
}

namespace TrainOrdersUI
{
	public class ContributionsListTopRewardCellNode : GComponent
	{
		public GLoader icon;
		public GTextField title;
		public const string URL = "ui://nnsyhaj0m07um";

		public static ContributionsListTopRewardCellNode CreateInstance()
		{
			return (ContributionsListTopRewardCellNode)UIPackage.CreateObject("TrainOrdersUI", "ContributionsListTopRewardCellNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// icon is child 0 and title child 1; the layout matches
			// ContributionsTopCellRewardCellNode minus its bg image.
			icon = (GLoader)GetChildAt(0);
			title = (GTextField)GetChildAt(1);
		}
	}
}

namespace TrainOrdersUI
{
	public class ContributionsNode : GComponent
	{
		public GButton closeButton;
		public GList list;
		public const string URL = "ui://nnsyhaj0uo8na";

		public static ContributionsNode CreateInstance()
		{
			return (ContributionsNode)UIPackage.CreateObject("TrainOrdersUI", "ContributionsNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0 and 2 are left unbound; closeButton is child 1 and list child 3.
			closeButton = (GButton)GetChildAt(1);
			list = (GList)GetChildAt(3);
		}
	}
}

namespace TrainOrdersUI
{
	public class ContributionsTopCellNode : GComponent
	{
		public Controller status;
		public GButton avatarNode;
		public GTextField nameLabel;
		public GTextField levelLabel;
		public GTextField fillLabel;
		public GImage vipIcon;
		public GImage friendIcon;
		public GTextField rankLabel;
		public GList rewardLabel;
		public const string URL = "ui://nnsyhaj0m07uj";

		public static ContributionsTopCellNode CreateInstance()
		{
			return (ContributionsTopCellNode)UIPackage.CreateObject("TrainOrdersUI", "ContributionsTopCellNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// status is the cell's first controller, indexed separately from the children below.
			status = GetControllerAt(0);
			// Children 0 to 3 are left unbound, so the bound fields run from avatarNode at 4 to
			// the GList at 11.
			avatarNode = (GButton)GetChildAt(4);
			nameLabel = (GTextField)GetChildAt(5);
			levelLabel = (GTextField)GetChildAt(6);
			fillLabel = (GTextField)GetChildAt(7);
			vipIcon = (GImage)GetChildAt(8);
			friendIcon = (GImage)GetChildAt(9);
			rankLabel = (GTextField)GetChildAt(10);
			rewardLabel = (GList)GetChildAt(11);
		}
	}
}

namespace TrainOrdersUI
{
	public class ContributionsTopCellRewardCellNode : GComponent
	{
		public GImage bg;
		public GLoader icon;
		public GTextField title;
		public const string URL = "ui://nnsyhaj0m07un";

		public static ContributionsTopCellRewardCellNode CreateInstance()
		{
			return (ContributionsTopCellRewardCellNode)UIPackage.CreateObject("TrainOrdersUI", "ContributionsTopCellRewardCellNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			icon = (GLoader)GetChildAt(1);
			title = (GTextField)GetChildAt(2);
		}
	}
}

namespace TrainOrdersUI
{
	public class PreviousOrdersNode : GComponent
	{
		public Controller status;
		public GList list;
		public GButton closeButton;
		public const string URL = "ui://nnsyhaj0uo8nb";

		public static PreviousOrdersNode CreateInstance()
		{
			return (PreviousOrdersNode)UIPackage.CreateObject("TrainOrdersUI", "PreviousOrdersNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			// Child indices 0 and 1 are skipped; list is child 2 and closeButton child 3.
			list = (GList)GetChildAt(2);
			closeButton = (GButton)GetChildAt(3);
		}
	}
}

namespace TrainOrdersUI
{
	public class TrainOrdersCooldownNode : GComponent
	{
		public GTextField timeLabel;
		public const string URL = "ui://nnsyhaj0el7pg";

		public static TrainOrdersCooldownNode CreateInstance()
		{
			return (TrainOrdersCooldownNode)UIPackage.CreateObject("TrainOrdersUI", "TrainOrdersCooldownNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Only child 2 is bound; children 0 and 1 stay reachable just through the component's
			// own child list.
			timeLabel = (GTextField)GetChildAt(2);
		}
	}
}

namespace TrainOrdersUI
{
	public class TrainOrdersNode : GComponent
	{
		public TrainOrdersContentNode contentNode;
		public GButton closeButton;
		public GComponent resourceNode;
		public GComponent tipsAniNode;
		public const string URL = "ui://nnsyhaj0uo8n9";

		public static TrainOrdersNode CreateInstance()
		{
			return (TrainOrdersNode)UIPackage.CreateObject("TrainOrdersUI", "TrainOrdersNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// contentNode is typed as TrainOrdersContentNode, so this cast fails unless BindAll
			// has mapped that class's URL before TrainOrdersNode is built. Child 0 and child 2 are
			// left unbound.
			contentNode = (TrainOrdersContentNode)GetChildAt(1);
			closeButton = (GButton)GetChildAt(3);
			resourceNode = (GComponent)GetChildAt(4);
			// resourceNode and tipsAniNode are kept as plain GComponent, so their own children are
			// reached by index or name at the call site.
			tipsAniNode = (GComponent)GetChildAt(5);
		}
	}
}

namespace TrainOrdersUI
{
	public class TrainOrdersTopNode : GComponent
	{
		public GButton historyBtn;
		public GImage timeBg;
		public GImage clockIcon;
		public GTextField timeLabel;
		public GGroup deadlineGroup;
		public const string URL = "ui://nnsyhaj0el7pe";

		public static TrainOrdersTopNode CreateInstance()
		{
			return (TrainOrdersTopNode)UIPackage.CreateObject("TrainOrdersUI", "TrainOrdersTopNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0 and 1 are left unbound; historyBtn is child 2 and deadlineGroup, at 6, is
			// the last bound child.
			historyBtn = (GButton)GetChildAt(2);
			timeBg = (GImage)GetChildAt(3);
			clockIcon = (GImage)GetChildAt(4);
			timeLabel = (GTextField)GetChildAt(5);
			deadlineGroup = (GGroup)GetChildAt(6);
		}
	}
}

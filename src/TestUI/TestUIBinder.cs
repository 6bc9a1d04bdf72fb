/*
 * Typed wrappers for the test UI package, plus a binder that registers them. Each class exposes
 * the package's URL for its item, a CreateInstance factory that casts UIPackage.CreateObject, and
 * a ConstructFromXML override. That override stores controllers, children and transitions in
 * fields by index once the base class has built them. The casts in CreateInstance and in any
 * parent that holds these types as children succeed only after TestUIBinder.BindAll has mapped the
 * URLs. Every index must follow the child order saved in the package.
 */
using FairyGUI;

namespace TestUI
{
	/// <summary>
	/// Same three-child layout as TestAddObjectMainNode and TestPVEStageMainNode: a GLabel
	/// background, a GList and a close GButton at indices 0, 1 and 2.
	/// </summary>
	public class TestAddForemanMainNode : GComponent
	{
		public GLabel bg;
		public GList list;
		public GButton closeButton;
		public const string URL = "ui://szy81fhdw7kw7";

		public static TestAddForemanMainNode CreateInstance()
		{
			// If BindAll has not run, CreateObject returns the base FairyGUI type and this cast
			// throws.
			return (TestAddForemanMainNode)UIPackage.CreateObject("TestUI", "TestAddForemanMainNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// GetChildAt returns the child in display order, so a child type that differs from the
			// package layout makes the cast throw here rather than when the field is used.
			bg = (GLabel)GetChildAt(0);
			list = (GList)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
		}
	}
}

namespace TestUI
{
	public class TestAddObjectMainNode : GComponent
	{
		public GLabel bg;
		public GList list;
		public GButton closeButton;
		public const string URL = "ui://szy81fhdjnwm9";

		public static TestAddObjectMainNode CreateInstance()
		{
			return (TestAddObjectMainNode)UIPackage.CreateObject("TestUI", "TestAddObjectMainNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GLabel)GetChildAt(0);
			list = (GList)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
		}
	}
}

namespace TestUI
{
	public class TestAddRewardNode : GComponent
	{
		/// <summary>
		/// Unlike the other test popups, its background is a GGraph rather than a GLabel, and the
		/// list sits at index 3, after the title and close button.
		/// </summary>
		public GGraph background;
		public GLabel popupTitle;
		public GButton closeButton;
		public GList list;
		public GTextField versionLabel;
		public const string URL = "ui://szy81fhdppchb";

		public static TestAddRewardNode CreateInstance()
		{
			return (TestAddRewardNode)UIPackage.CreateObject("TestUI", "TestAddRewardNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GGraph)GetChildAt(0);
			popupTitle = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			list = (GList)GetChildAt(3);
			versionLabel = (GTextField)GetChildAt(4);
		}
	}
}

namespace TestUI
{
	/// <summary>
	/// Extends GButton, so the base ConstructFromXML sets up button behaviour before bg is bound to
	/// child 0.
	/// </summary>
	public class TestCellNode : GButton
	{
		public GImage bg;
		public const string URL = "ui://szy81fhdojsc1";

		public static TestCellNode CreateInstance()
		{
			return (TestCellNode)UIPackage.CreateObject("TestUI", "TestCellNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
		}
	}
}

namespace TestUI
{
	/// <summary>
	/// Two GGraph children, taken in order as background and graph.
	/// </summary>
	public class TestClippingCellNode : GComponent
	{
		public GGraph background;
		public GGraph graph;
		public const string URL = "ui://szy81fhdwjnxe";

		public static TestClippingCellNode CreateInstance()
		{
			return (TestClippingCellNode)UIPackage.CreateObject("TestUI", "TestClippingCellNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GGraph)GetChildAt(0);
			graph = (GGraph)GetChildAt(1);
		}
	}
}

namespace TestUI
{
	/// <summary>
	/// The package item has at least 11 children (index 10 is read), and two input sections each
	/// hold an image, a text input and a group.
	/// </summary>
	public class TestInputCopyUserId : GComponent
	{
		public GLabel bg;
		public GImage bg2;
		public GTextInput copyUserInputLabel;
		public GGroup inputGrounp;
		public GButton okbtn;
		public GImage bg2_2;
		public GTextInput saveUserInputLabel;
		public GGroup inputGrounp1;
		public GButton closeButton;
		public const string URL = "ui://szy81fhdpiqm6";

		public static TestInputCopyUserId CreateInstance()
		{
			return (TestInputCopyUserId)UIPackage.CreateObject("TestUI", "TestInputCopyUserId");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GLabel)GetChildAt(0);
			bg2 = (GImage)GetChildAt(1);
			copyUserInputLabel = (GTextInput)GetChildAt(2);
			inputGrounp = (GGroup)GetChildAt(3);
			okbtn = (GButton)GetChildAt(4);
			// Children 5 and 6 are left unbound, so the second input section starts at index 7.
			// Adding a child before it in the package shifts every index from here down.
			bg2_2 = (GImage)GetChildAt(7);
			saveUserInputLabel = (GTextInput)GetChildAt(8);
			inputGrounp1 = (GGroup)GetChildAt(9);
			// closeButton is the last bound child, at index 10.
			closeButton = (GButton)GetChildAt(10);
		}
	}
}

namespace TestUI
{
	/// <summary>
	/// Same first five children as TestInputCopyUserId at indices 0 to 4, with a single input
	/// section.
	/// </summary>
	public class TestInputUserId : GComponent
	{
		public GLabel bg;
		public GImage bg2;
		public GTextInput inputLabel;
		public GGroup inputGrounp;
		public GButton okbtn;
		public const string URL = "ui://szy81fhdt1fh5";

		public static TestInputUserId CreateInstance()
		{
			return (TestInputUserId)UIPackage.CreateObject("TestUI", "TestInputUserId");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GLabel)GetChildAt(0);
			bg2 = (GImage)GetChildAt(1);
			inputLabel = (GTextInput)GetChildAt(2);
			inputGrounp = (GGroup)GetChildAt(3);
			okbtn = (GButton)GetChildAt(4);
		}
	}
}

namespace TestUI
{
	public class TestInputUserName : GComponent
	{
		public GLabel bg;
		public GImage bg2;
		public GTextInput inputLabel;
		public GGroup inputGrounp;
		public GButton cancelBtn;
		public GButton okbtn;
		public GGroup inputBtnGrounp;
		public const string URL = "ui://szy81fhdh7oe3";

		public static TestInputUserName CreateInstance()
		{
			return (TestInputUserName)UIPackage.CreateObject("TestUI", "TestInputUserName");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GLabel)GetChildAt(0);
			bg2 = (GImage)GetChildAt(1);
			inputLabel = (GTextInput)GetChildAt(2);
			inputGrounp = (GGroup)GetChildAt(3);
			// Here index 4 is the cancel button and okbtn moves to index 5, unlike
			// TestInputUserId, where okbtn is at 4.
			cancelBtn = (GButton)GetChildAt(4);
			okbtn = (GButton)GetChildAt(5);
			inputBtnGrounp = (GGroup)GetChildAt(6);
		}
	}
}

namespace TestUI
{
	/// <summary>
	/// The list sits between the background and maskGraph in display order, so maskGraph is drawn
	/// above the list.
	/// </summary>
	public class TestListClippingNode : GComponent
	{
		public GGraph background;
		public GList list;
		public GGraph maskGraph;
		public const string URL = "ui://szy81fhdwjnxd";

		public static TestListClippingNode CreateInstance()
		{
			return (TestListClippingNode)UIPackage.CreateObject("TestUI", "TestListClippingNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GGraph)GetChildAt(0);
			list = (GList)GetChildAt(1);
			maskGraph = (GGraph)GetChildAt(2);
		}
	}
}

namespace TestUI
{
	/// <summary>
	/// A GButton subclass with two controllers, fifteen bound children and two transitions.
	/// </summary>
	public class TestOpenPackageNode : GButton
	{
		public Controller status;
		public Controller type;
		public GImage tapBg;
		public GComponent heroInfoNode;
		public GGraph effectGraph;
		public GTextField cowboyNameLabel;
		public GLoader cowboyIcon;
		public GGraph starGraph;
		public GTextField tipsLabel;
		public GGroup packGroup;
		public GLabel levelNode;
		public GButton openPackageBtn;
		public GButton closeButton;
		public GGraph aniGraph;
		public GButton shareBtn;
		public GComponent confirmNode;
		public GGraph cowboyAniGraph;
		public Transition t0;
		public Transition openedTra;
		public const string URL = "ui://szy81fhda5mof";

		public static TestOpenPackageNode CreateInstance()
		{
			return (TestOpenPackageNode)UIPackage.CreateObject("TestUI", "TestOpenPackageNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller indices are separate from child indices: status is controller 0 and type
			// is controller 1.
			status = GetControllerAt(0);
			type = GetControllerAt(1);
			tapBg = (GImage)GetChildAt(0);
			heroInfoNode = (GComponent)GetChildAt(1);
			effectGraph = (GGraph)GetChildAt(2);
			cowboyNameLabel = (GTextField)GetChildAt(3);
			cowboyIcon = (GLoader)GetChildAt(4);
			starGraph = (GGraph)GetChildAt(5);
			// Children 6 and 7 are left unbound, so tipsLabel is at index 8 and the remaining
			// fields run in order up to cowboyAniGraph at 16.
			tipsLabel = (GTextField)GetChildAt(8);
			packGroup = (GGroup)GetChildAt(9);
			levelNode = (GLabel)GetChildAt(10);
			openPackageBtn = (GButton)GetChildAt(11);
			closeButton = (GButton)GetChildAt(12);
			aniGraph = (GGraph)GetChildAt(13);
			shareBtn = (GButton)GetChildAt(14);
			confirmNode = (GComponent)GetChildAt(15);
			cowboyAniGraph = (GGraph)GetChildAt(16);
			// Transitions are also taken by position: t0 is the first transition in the package
			// item and openedTra the second.
			t0 = GetTransitionAt(0);
			openedTra = GetTransitionAt(1);
		}
	}
}

namespace TestUI
{
	public class TestPVEStageMainNode : GComponent
	{
		public GLabel bg;
		public GList list;
		public GButton closeButton;
		public const string URL = "ui://szy81fhdeugdc";

		public static TestPVEStageMainNode CreateInstance()
		{
			return (TestPVEStageMainNode)UIPackage.CreateObject("TestUI", "TestPVEStageMainNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GLabel)GetChildAt(0);
			list = (GList)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
		}
	}
}

namespace TestUI
{
	public class TestUIBinder
	{
		public TestUIBinder()
		{
		}

		/// <summary>
		/// Sixteen registrations in all, five of which use literal URLs rather than a URL constant.
		/// The order inside this method does not matter, since each call only records a mapping,
		/// but all of them must finish before any of these items is created.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(TestOpenPackageNode.URL, typeof(TestOpenPackageNode));
			UIObjectFactory.SetPackageItemExtension("ui://szy81fhdeqrp4", typeof(TestLeagueNode));
			UIObjectFactory.SetPackageItemExtension(TestPVEStageMainNode.URL, typeof(TestPVEStageMainNode));
			UIObjectFactory.SetPackageItemExtension(TestInputUserName.URL, typeof(TestInputUserName));
			UIObjectFactory.SetPackageItemExtension("ui://szy81fhdi77z8", typeof(TestAddForemanButton));
			UIObjectFactory.SetPackageItemExtension(TestAddObjectMainNode.URL, typeof(TestAddObjectMainNode));
			UIObjectFactory.SetPackageItemExtension("ui://szy81fhdjnwma", typeof(TestAddObjectBtn));
			UIObjectFactory.SetPackageItemExtension("ui://szy81fhdojsc0", typeof(TestNode));
			UIObjectFactory.SetPackageItemExtension(TestCellNode.URL, typeof(TestCellNode));
			UIObjectFactory.SetPackageItemExtension(TestInputCopyUserId.URL, typeof(TestInputCopyUserId));
			UIObjectFactory.SetPackageItemExtension(TestAddRewardNode.URL, typeof(TestAddRewardNode));
			UIObjectFactory.SetPackageItemExtension("ui://szy81fhdsq6i2", typeof(TestMainNode));
			UIObjectFactory.SetPackageItemExtension(TestInputUserId.URL, typeof(TestInputUserId));
			UIObjectFactory.SetPackageItemExtension(TestAddForemanMainNode.URL, typeof(TestAddForemanMainNode));
			UIObjectFactory.SetPackageItemExtension(TestListClippingNode.URL, typeof(TestListClippingNode));
			UIObjectFactory.SetPackageItemExtension(TestClippingCellNode.URL, typeof(TestClippingCellNode));
		}
	}
}

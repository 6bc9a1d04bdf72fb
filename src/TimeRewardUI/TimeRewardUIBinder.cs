/*
 * Binds the time reward package. TimeRewardMainNode holds a TimeRewardNode as its child 2, so both
 * URLs are registered in TimeRewardUIBinder.BindAll. Calling it before creating either item lets
 * FairyGUI build the typed classes and lets the child cast succeed.
 */
using FairyGUI;

namespace TimeRewardUI
{
	public class TimeRewardMainNode : GComponent
	{
		public GGraph bgNode;
		public GImage bg;
		public TimeRewardNode mainNode;
		public Transition showPlay;
		public const string URL = "ui://pq272veistwq1";

		public static TimeRewardMainNode CreateInstance()
		{
			return (TimeRewardMainNode)UIPackage.CreateObject("TimeRewardUI", "TimeRewardMainNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bgNode = (GGraph)GetChildAt(0);
			bg = (GImage)GetChildAt(1);
			// This cast needs TimeRewardNode registered before the main node is built; otherwise
			// child 2 is a plain GComponent and the cast throws.
			mainNode = (TimeRewardNode)GetChildAt(2);
			// showPlay is the item's first transition; nothing here plays it.
			showPlay = GetTransitionAt(0);
		}
	}
}

namespace TimeRewardUI
{
	public class TimeRewardNode : GComponent
	{
		public GLoader oreIcon;
		public GTextField titleLabel;
		public GTextField speedCountLabel;
		public GGroup speedGroup;
		public GTextField timeLabel;
		public GGroup timeGroup;
		public const string URL = "ui://pq272veistwq4";

		public static TimeRewardNode CreateInstance()
		{
			return (TimeRewardNode)UIPackage.CreateObject("TimeRewardUI", "TimeRewardNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			oreIcon = (GLoader)GetChildAt(0);
			titleLabel = (GTextField)GetChildAt(1);
			speedCountLabel = (GTextField)GetChildAt(2);
			speedGroup = (GGroup)GetChildAt(3);
			// Child 4 is left unbound, so timeLabel is at index 5 and timeGroup at 6.
			timeLabel = (GTextField)GetChildAt(5);
			timeGroup = (GGroup)GetChildAt(6);
		}
	}
}

namespace TimeRewardUI
{
	public class TimeRewardUIBinder
	{
		public TimeRewardUIBinder()
		{
		}

		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(TimeRewardMainNode.URL, typeof(TimeRewardMainNode));
			UIObjectFactory.SetPackageItemExtension(TimeRewardNode.URL, typeof(TimeRewardNode));
		}
	}
}

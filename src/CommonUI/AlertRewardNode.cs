/*
 * Binds a reward alert's background, title, reward list and button at children 0 to 3, then the
 * group at 4. Groups are children in FairyGUI, which is why mainGroup has its own index.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertRewardNode : GComponent
	{
		public CommonAlertNode background;
		public GTextField title;
		public GList rewardList;
		public GButton getBtn;
		public GGroup mainGroup;
		public const string URL = "ui://qplaitbvmb18ta7k";

		public static AlertRewardNode CreateInstance()
		{
			return (AlertRewardNode)UIPackage.CreateObject("CommonUI", "AlertRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (CommonAlertNode)GetChildAt(0);
			title = (GTextField)GetChildAt(1);
			rewardList = (GList)GetChildAt(2);
			getBtn = (GButton)GetChildAt(3);
			mainGroup = (GGroup)GetChildAt(4);
		}
	}
}

/*
 * Caches the OK button at child 2 and the reward list at child 3 of a GLabel-based reward alert,
 * while children 0 and 1 carry no field.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertReward2Node : GLabel
	{
		public GButton okBtn;
		public GList rewardList;
		public const string URL = "ui://qplaitbveug4tag8";

		public static AlertReward2Node CreateInstance()
		{
			return (AlertReward2Node)UIPackage.CreateObject("CommonUI", "AlertReward2Node");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			okBtn = (GButton)GetChildAt(2);
			rewardList = (GList)GetChildAt(3);
		}
	}
}

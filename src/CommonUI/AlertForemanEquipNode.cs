/*
 * Caches the children of an equipment alert in index order 0 to 5: a CommonAlertNode, a cancel
 * button, a list, a BuyWeaponButton, tips text and the group.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertForemanEquipNode : GComponent
	{
		public CommonAlertNode baclground;
		public GButton cancelButton;
		public GList list;
		public BuyWeaponButton buyBtn;
		public GTextField tipsLabel;
		public GGroup mainGroup;
		public const string URL = "ui://qplaitbvag92ta4v";

		public static AlertForemanEquipNode CreateInstance()
		{
			return (AlertForemanEquipNode)UIPackage.CreateObject("CommonUI", "AlertForemanEquipNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			baclground = (CommonAlertNode)GetChildAt(0);
			cancelButton = (GButton)GetChildAt(1);
			list = (GList)GetChildAt(2);
			// BuyWeaponButton must be the registered type of child 3 for this cast to work.
			buyBtn = (BuyWeaponButton)GetChildAt(3);
			tipsLabel = (GTextField)GetChildAt(4);
			mainGroup = (GGroup)GetChildAt(5);
		}
	}
}

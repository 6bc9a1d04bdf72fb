/*
 * Wraps the CheckInfoUI popup by caching its first controller, the embedded CheckInfoNode and two
 * buttons at child indexes 0 to 2.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CheckInfoUI
{
	public class CheckInfoPopupNode : GComponent
	{
		public Controller closeBtnstatus;
		public CheckInfoNode mainNode;
		public GButton closeButton;
		public GButton okButton;
		public const string URL = "ui://gqlcu86wqklx2";

		public static CheckInfoPopupNode CreateInstance()
		{
			return (CheckInfoPopupNode)UIPackage.CreateObject("CheckInfoUI", "CheckInfoPopupNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			closeBtnstatus = GetControllerAt(0);
			// The cast needs child 0 to have been created as CheckInfoNode, which depends on that
			// extension being registered first.
			mainNode = (CheckInfoNode)GetChildAt(0);
			closeButton = (GButton)GetChildAt(1);
			okButton = (GButton)GetChildAt(2);
		}
	}
}

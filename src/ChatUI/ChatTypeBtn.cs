/*
 * Extends GButton so each chat channel button exposes its first controller and three of its
 * children once ConstructFromXML has run.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace ChatUI
{
	public class ChatTypeBtn : GButton
	{
		public Controller status;
		public GImage selectedBg;
		public GButton unselectedBg;
		public GImage redPoint;
		public const string URL = "ui://lh3tp0semyhy2c";

		public static ChatTypeBtn CreateInstance()
		{
			return (ChatTypeBtn)UIPackage.CreateObject("ChatUI", "ChatTypeBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			selectedBg = (GImage)GetChildAt(0);
			// unselectedBg is cast to GButton, so this line throws if child 1 was created as
			// anything else.
			unselectedBg = (GButton)GetChildAt(1);
			redPoint = (GImage)GetChildAt(3);
		}
	}
}

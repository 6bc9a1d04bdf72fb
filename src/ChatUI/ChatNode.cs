/*
 * Holds typed references to the ChatNode panel's first controller and eight of its children,
 * filled by ConstructFromXML after the base class builds the display list.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace ChatUI
{
	public class ChatNode : GComponent
	{
		public Controller status;
		public GLabel background;
		public GImage listBg;
		public GButton closeButton;
		public GButton sendBtn;
		public ChatTypeBtn worldBtn;
		public ChatTypeBtn clanBtn;
		public GList infoList;
		public GTextInput inputLabel;
		public const string URL = "ui://lh3tp0semyhy2b";

		public static ChatNode CreateInstance()
		{
			return (ChatNode)UIPackage.CreateObject("ChatUI", "ChatNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			background = (GLabel)GetChildAt(0);
			listBg = (GImage)GetChildAt(1);
			// Children 2 to 7 and 9 have no field, so each index here must track the package
			// layout exactly.
			closeButton = (GButton)GetChildAt(8);
			sendBtn = (GButton)GetChildAt(10);
			worldBtn = (ChatTypeBtn)GetChildAt(11);
			clanBtn = (ChatTypeBtn)GetChildAt(12);
			infoList = (GList)GetChildAt(13);
			inputLabel = (GTextInput)GetChildAt(14);
		}
	}
}

/*
 * Mirrors ChatLeftWordsNode with typed fields for three children of the right-side variant, filled
 * by ConstructFromXML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace ChatUI
{
	public class ChatRightWordsNode : GLabel
	{
		public GTextField placeholderLabel;
		public GRichTextField infoLabel;
		public GGraph placeWidth;
		public const string URL = "ui://lh3tp0semyhy2g";

		public static ChatRightWordsNode CreateInstance()
		{
			return (ChatRightWordsNode)UIPackage.CreateObject("ChatUI", "ChatRightWordsNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Unlike the left variant, the placeholder sits at index 2 and the rich text at index
			// 3.
			placeholderLabel = (GTextField)GetChildAt(2);
			infoLabel = (GRichTextField)GetChildAt(3);
			placeWidth = (GGraph)GetChildAt(4);
		}
	}
}

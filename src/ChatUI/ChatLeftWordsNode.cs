/*
 * Gives typed access to three children of the ChatLeftWordsNode label item in the ChatUI package,
 * set once FairyGUI runs ConstructFromXML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace ChatUI
{
	public class ChatLeftWordsNode : GLabel
	{
		public GRichTextField infoLabel;
		public GTextField placeholderLabel;
		public GGraph placeWidth;
		public const string URL = "ui://lh3tp0semyhy2f";

		public static ChatLeftWordsNode CreateInstance()
		{
			return (ChatLeftWordsNode)UIPackage.CreateObject("ChatUI", "ChatLeftWordsNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Children 0 and 2 get no field; only children 1, 3 and 4 are cached.
			infoLabel = (GRichTextField)GetChildAt(1);
			placeholderLabel = (GTextField)GetChildAt(3);
			placeWidth = (GGraph)GetChildAt(4);
		}
	}
}

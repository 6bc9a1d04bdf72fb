/*
 * Caches the rich text field at child index 1 of the SystemChatNormalCellnode item, and child 0 is
 * left without a field.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace ChatUI
{
	public class SystemChatNormalCellnode : GComponent
	{
		public GRichTextField normalLabel;
		public const string URL = "ui://lh3tp0seilnw2h";

		public static SystemChatNormalCellnode CreateInstance()
		{
			return (SystemChatNormalCellnode)UIPackage.CreateObject("ChatUI", "SystemChatNormalCellnode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			normalLabel = (GRichTextField)GetChildAt(1);
		}
	}
}

/*
 * Has the same shape as SystemChatNormalCellnode but is bound to its own package item, and
 * ConstructFromXML caches the rich text at child index 1 as normalLabel.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace ChatUI
{
	public class SystemChatSpecialCellnode : GComponent
	{
		public GRichTextField normalLabel;
		public const string URL = "ui://lh3tp0sefn3c2k";

		public static SystemChatSpecialCellnode CreateInstance()
		{
			return (SystemChatSpecialCellnode)UIPackage.CreateObject("ChatUI", "SystemChatSpecialCellnode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			normalLabel = (GRichTextField)GetChildAt(1);
		}
	}
}

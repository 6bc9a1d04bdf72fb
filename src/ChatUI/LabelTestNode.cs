/*
 * Exposes the single text field at child index 0 of the LabelTestNode item, assigned in
 * ConstructFromXML after the base builds its children.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace ChatUI
{
	public class LabelTestNode : GComponent
	{
		public GTextField testLabel;
		public const string URL = "ui://lh3tp0sejnlp22";

		public static LabelTestNode CreateInstance()
		{
			return (LabelTestNode)UIPackage.CreateObject("ChatUI", "LabelTestNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			testLabel = (GTextField)GetChildAt(0);
		}
	}
}

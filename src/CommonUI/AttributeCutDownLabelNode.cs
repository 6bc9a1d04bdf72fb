/*
 * Has the same layout as AttributeAddLabelNode but is bound to its own package item, and label is
 * the text field at child 0.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AttributeCutDownLabelNode : GComponent
	{
		public GTextField label;
		public const string URL = "ui://qplaitbvkmqqta4q";

		public static AttributeCutDownLabelNode CreateInstance()
		{
			return (AttributeCutDownLabelNode)UIPackage.CreateObject("CommonUI", "AttributeCutDownLabelNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			label = (GTextField)GetChildAt(0);
		}
	}
}

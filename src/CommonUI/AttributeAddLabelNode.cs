/*
 * Exposes one GTextField at child 0 as label, assigned during ConstructFromXML after the base
 * class creates the children.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AttributeAddLabelNode : GComponent
	{
		public GTextField label;
		public const string URL = "ui://qplaitbvkmqqta4p";

		public static AttributeAddLabelNode CreateInstance()
		{
			return (AttributeAddLabelNode)UIPackage.CreateObject("CommonUI", "AttributeAddLabelNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			label = (GTextField)GetChildAt(0);
		}
	}
}

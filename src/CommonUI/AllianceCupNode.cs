/*
 * Caches the background image at child 0 and the count text at child 2, while child 1 has no
 * field.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AllianceCupNode : GComponent
	{
		public GImage bg;
		public GTextField countLabel;
		public const string URL = "ui://qplaitbvimi0taas";

		public static AllianceCupNode CreateInstance()
		{
			return (AllianceCupNode)UIPackage.CreateObject("CommonUI", "AllianceCupNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			bg = (GImage)GetChildAt(0);
			countLabel = (GTextField)GetChildAt(2);
		}
	}
}

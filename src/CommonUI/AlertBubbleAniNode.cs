/*
 * Caches a label's first controller, its rich text title at child 1 and its first transition,
 * which callers can play through alertTra.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertBubbleAniNode : GLabel
	{
		public Controller status;
		public GRichTextField titleLabel;
		public Transition alertTra;
		public const string URL = "ui://qplaitbv9vuytafk";

		public static AlertBubbleAniNode CreateInstance()
		{
			return (AlertBubbleAniNode)UIPackage.CreateObject("CommonUI", "AlertBubbleAniNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			titleLabel = (GRichTextField)GetChildAt(1);
			alertTra = GetTransitionAt(0);
		}
	}
}

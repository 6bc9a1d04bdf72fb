/*
 * A GButton subclass that caches its image child at index 0 as backButton once ConstructFromXML
 * runs.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class BackButton : GButton
	{
		public GImage backButton;
		public const string URL = "ui://qplaitbvcp53c";

		public static BackButton CreateInstance()
		{
			return (BackButton)UIPackage.CreateObject("CommonUI", "BackButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			backButton = (GImage)GetChildAt(0);
		}
	}
}

/*
 * Typed FairyGUI binding exposing a background image and the component's first transition.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class UnlockGuide : GComponent
	{
		public GImage background;

		public Transition animation;

		public const string URL = "ui://i5c3g3lsab89adige";

		public UnlockGuide()
		{
		}

		public static UnlockGuide CreateInstance()
		{
			return (UnlockGuide)UIPackage.CreateObject("EducationUI", "UnlockGuide");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (GImage)GetChildAt(0);
			// Only transition 0 is bound, and any others stay unexposed.
			animation = GetTransitionAt(0);
		}
	}
}

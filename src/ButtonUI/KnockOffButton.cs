/*
 * Wraps the KnockOffButton item of the ButtonUI package. After the base build, ConstructFromXML
 * caches child 0, cast to Btn_C2, in the bakcground field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class KnockOffButton : GButton
	{
		public Btn_C2 bakcground;
		public const string URL = "ui://1urp4ybgcp539";

		public KnockOffButton()
		{
		}

		public static KnockOffButton CreateInstance()
		{
			return (KnockOffButton)UIPackage.CreateObject("ButtonUI", "KnockOffButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bakcground = (Btn_C2)GetChildAt(0);
		}
	}
}

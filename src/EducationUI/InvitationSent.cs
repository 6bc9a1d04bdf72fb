/*
 * Wraps the InvitationSent package item with the same shape as IdealRaiders: an image at child 0
 * and a text field at child 1.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class InvitationSent : GComponent
	{
		public GImage background;
		public GTextField titleLabel;

		public const string URL = "ui://i5c3g3lsidc98a";

		public InvitationSent()
		{
		}

		public static InvitationSent CreateInstance()
		{
			return (InvitationSent)UIPackage.CreateObject("EducationUI", "InvitationSent");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GImage)GetChildAt(0);
			titleLabel = (GTextField)GetChildAt(1);
		}
	}
}

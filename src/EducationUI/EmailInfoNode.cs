/*
 * Binds the EducationUI package's EmailInfoNode component. CreateInstance builds it by package and
 * item name, and ConstructFromXML maps child 0 to a graph and child 1 to an EmailButton.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class EmailInfoNode : GComponent
	{
		public GGraph emailGraph;
		public EmailButton emailButton;

		public const string URL = "ui://i5c3g3lsoqdwadifd";

		public EmailInfoNode()
		{
		}

		public static EmailInfoNode CreateInstance()
		{
			return (EmailInfoNode)UIPackage.CreateObject("EducationUI", "EmailInfoNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			emailGraph = (GGraph)GetChildAt(0);
			emailButton = (EmailButton)GetChildAt(1);
		}
	}
}

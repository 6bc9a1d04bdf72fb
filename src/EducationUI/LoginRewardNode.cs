/*
 * Exposes the graph at child 0 of the LoginRewardNode package item. CreateInstance builds it by
 * name and ConstructFromXML binds the field.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class LoginRewardNode : GComponent
	{
		public GGraph graph;

		public const string URL = "ui://i5c3g3lsrpl3adig2";

		public LoginRewardNode()
		{
		}

		public static LoginRewardNode CreateInstance()
		{
			return (LoginRewardNode)UIPackage.CreateObject("EducationUI", "LoginRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			graph = (GGraph)GetChildAt(0);
		}
	}
}

/*
 * Wraps a button component from the EducationUI package. CreateInstance asks UIPackage for the
 * MailBoxButton item, and ConstructFromXML binds the public fields to controller 0 and children 1
 * to 3 by index, so those fields stay null until that binding has run.
 */
using UnityEngine;
using FairyGUI;

namespace EducationUI
{
	public class MailBoxButton : GButton
	{
		public Controller levelStatus;
		public GGraph emailBoxGraph;
		public GGraph effectGraph;
		public BuildingIconNode mailboxAlertNode;
		public const string URL = "ui://i5c3g3lsp9a2p";

		public MailBoxButton()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		void Awake()
		{

		}

		public static MailBoxButton CreateInstance()
		{
			return (MailBoxButton)UIPackage.CreateObject("EducationUI", "MailBoxButton");
		}

		override public void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is not bound, and each cast relies on the child order in the package layout.
			levelStatus = GetControllerAt(0);
			emailBoxGraph = (GGraph)GetChildAt(1);
			effectGraph = (GGraph)GetChildAt(2);
			mailboxAlertNode = (BuildingIconNode)GetChildAt(3);
		}
	}
}

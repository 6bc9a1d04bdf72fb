/*
 * Binds the InviteAndAddNode package item, casting child 0 to AddAllBtn, child 1 to InviteBtn and
 * child 2 to a group.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class InviteAndAddNode : GComponent
	{
		public AddAllBtn addBtn;
		public InviteBtn inviteBtn;
		public GGroup group;

		public const string URL = "ui://i5c3g3lsp5qatadist";

		public InviteAndAddNode()
		{
		}

		public static InviteAndAddNode CreateInstance()
		{
			return (InviteAndAddNode)UIPackage.CreateObject("EducationUI", "InviteAndAddNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// These casts succeed only if the nested items are built as the matching custom types;
			// otherwise they throw InvalidCastException.
			addBtn = (AddAllBtn)GetChildAt(0);
			inviteBtn = (InviteBtn)GetChildAt(1);
			group = (GGroup)GetChildAt(2);
		}
	}
}

/*
 * Types one questionnaire question block. It binds the first controller, a rich-text title, a text
 * input with its background and group, and an answer list.
 */
namespace QuestionnaireUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class QuestionnaireBTreeNode : GComponent
	{
		public Controller status;
		public GRichTextField titlelabel;
		public GImage bg1;
		public GTextInput inputLabel;
		public GGroup inputGrounp;
		public GList list;
		public const string URL = "ui://wd9hpe6x8emqz";

		public static QuestionnaireBTreeNode CreateInstance()
		{
			return (QuestionnaireBTreeNode)UIPackage.CreateObject("QuestionnaireUI", "QuestionnaireBTreeNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			titlelabel = (GRichTextField)GetChildAt(0);
			bg1 = (GImage)GetChildAt(1);
			// inputLabel is a GTextInput, so it accepts typed text. The group at index 3 lets the
			// input parts be handled together.
			inputLabel = (GTextInput)GetChildAt(2);
			inputGrounp = (GGroup)GetChildAt(3);
			list = (GList)GetChildAt(4);
		}
	}
}

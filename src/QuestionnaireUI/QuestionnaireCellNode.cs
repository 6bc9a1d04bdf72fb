namespace QuestionnaireUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	/// <summary>
	/// Types a questionnaire answer cell as a GButton subclass, binding its first controller and
	/// background image.
	/// </summary>
	public class QuestionnaireCellNode : GButton
	{
		public Controller status;
		public GImage bg;
		public const string URL = "ui://wd9hpe6xq1esq";

		public static QuestionnaireCellNode CreateInstance()
		{
			return (QuestionnaireCellNode)UIPackage.CreateObject("QuestionnaireUI", "QuestionnaireCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
		}
	}
}

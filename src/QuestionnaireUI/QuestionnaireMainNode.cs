/*
 * Questionnaire wrapper component created from the QuestionnaireUI package; its only bound child
 * is the QuestionnaireNode at index 0.
 */
using FairyGUI;

namespace QuestionnaireUI
{
	public class QuestionnaireMainNode:GComponent
	{
		public QuestionnaireNode mainNode;
		public const string URL = "ui://wd9hpe6xmx4wi";

		public new static QuestionnaireMainNode CreateInstance()
		{
			return (QuestionnaireMainNode)UIPackage.CreateObject("QuestionnaireUI","QuestionnaireMainNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			mainNode = (QuestionnaireNode)base.GetChildAt(0);
		}
	}
}

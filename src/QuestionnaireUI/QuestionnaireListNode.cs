namespace QuestionnaireUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	/// <summary>
	/// Types the questionnaire list container, binding its first child as a GList once the base
	/// class has built it.
	/// </summary>
	public class QuestionnaireListNode : GComponent
	{
		public GList list;
		public const string URL = "ui://wd9hpe6xq1esr";

		public static QuestionnaireListNode CreateInstance()
		{
			return (QuestionnaireListNode)UIPackage.CreateObject("QuestionnaireUI", "QuestionnaireListNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			list = (GList)GetChildAt(0);
		}
	}
}

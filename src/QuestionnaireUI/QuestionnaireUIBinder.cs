/*
 * Registers six questionnaire package item URLs against their wrapper classes, so the FairyGUI
 * factory creates those classes, including when they appear nested inside another component.
 * BindAll has to run before any of them is created, or the typed casts in CreateInstance and
 * ConstructFromXML fail.
 */
namespace QuestionnaireUI
{
    using FairyGUI;

    public class QuestionnaireUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://wd9hpe6x8emqz", typeof(QuestionnaireBTreeNode));
            UIObjectFactory.SetPackageItemExtension("ui://wd9hpe6xmx4wi", typeof(QuestionnaireMainNode));
            UIObjectFactory.SetPackageItemExtension(SumnitBtn.URL, typeof(SumnitBtn));
            UIObjectFactory.SetPackageItemExtension("ui://wd9hpe6xq1esq", typeof(QuestionnaireCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://wd9hpe6xq1esr", typeof(QuestionnaireListNode));
            UIObjectFactory.SetPackageItemExtension(QuestionnaireNode.URL, typeof(QuestionnaireNode));
        }
    }
}

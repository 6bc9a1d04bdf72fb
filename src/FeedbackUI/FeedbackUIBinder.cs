/*
 * Maps the feedback package URL to FeedbackNode; this must run before that component is created.
 */
namespace FeedbackUI
{
    using FairyGUI;

    public class FeedbackUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://vh9b59v0frgu3", typeof(FeedbackNode));
        }
    }
}

/*
 * Registers every ForemanUI package item URL with its wrapper class. FairyGUI then instantiates
 * that class whenever the item is created, whether directly or as a nested child.
 */
namespace ForemanUI
{
    using FairyGUI;

    public class ForemanUIBinder
    {
        /// <summary>
        /// Call this before any ForemanUI object is created; objects built earlier stay plain
        /// FairyGUI types and the CreateInstance casts fail. Each URL here must match the class's
        /// URL constant.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://i08k0kn7j6r01d", typeof(ForemanCdNode));
            UIObjectFactory.SetPackageItemExtension("ui://i08k0kn7mjocc", typeof(AssignForemanButton));
            UIObjectFactory.SetPackageItemExtension("ui://i08k0kn7msq815", typeof(NeedForemanGradeNode));
            UIObjectFactory.SetPackageItemExtension("ui://i08k0kn7nb7o2", typeof(ForemanNode));
            UIObjectFactory.SetPackageItemExtension("ui://i08k0kn7nb7o4", typeof(CurrentForemanNode));
            UIObjectFactory.SetPackageItemExtension("ui://i08k0kn7nb7o5", typeof(ForemanCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://i08k0kn7smpc12", typeof(ForemanSmallSkillStatusNode));
            UIObjectFactory.SetPackageItemExtension("ui://i08k0kn7smpc13", typeof(ForemanBigSkillStatusNode));
            UIObjectFactory.SetPackageItemExtension("ui://i08k0kn7w1ot1e", typeof(CurrentButtons));
            UIObjectFactory.SetPackageItemExtension("ui://i08k0kn7w1ot1f", typeof(ForemanButtons));
        }
    }
}

/*
 * Maps nine EducationAllianceUI package URLs to their classes, so FairyGUI builds those classes
 * instead of plain components.
 */
namespace EducationAllianceUI
{
    using FairyGUI;

    public class EducationAllianceUIBinder
    {
        /// <summary>
        /// Needs to run before these items are created. Otherwise UIPackage.CreateObject returns
        /// base FairyGUI types, and the cast in each CreateInstance throws.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://gehr1k36qklx0", typeof(AllianceActivityContentNode));
            // The qklx1, qklx3 and qklxc entries match the URL constants declared on
            // AllianceOrdersEntryBtn, AllianceCreateCellNode and SearchBar.
            UIObjectFactory.SetPackageItemExtension("ui://gehr1k36qklx1", typeof(AllianceOrdersEntryBtn));
            UIObjectFactory.SetPackageItemExtension("ui://gehr1k36qklx2", typeof(AllianceCreateAndSearchCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://gehr1k36qklx3", typeof(AllianceCreateCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://gehr1k36qklx4", typeof(AllianceEnterNode));
            UIObjectFactory.SetPackageItemExtension("ui://gehr1k36qklx5", typeof(AllianceTab));
            UIObjectFactory.SetPackageItemExtension("ui://gehr1k36qklx7", typeof(AllianceProposerCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://gehr1k36qklx8", typeof(AllianceSearchCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://gehr1k36qklxc", typeof(SearchBar));
        }
    }
}

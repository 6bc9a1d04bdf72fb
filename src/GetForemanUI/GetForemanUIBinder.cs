/*
 * Maps the get-foreman package URL to GetForemanNode; this must run before that component is
 * created.
 */
namespace GetForemanUI
{
    using FairyGUI;

    public class GetForemanUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://mfo2cj8qho9g0", typeof(GetForemanNode));
        }
    }
}

/*
 * Maps four speed-up props items to their classes so the FairyGUI factory builds those types;
 * BindAll must precede the creation of any of them.
 */
namespace SpeedUpPropsUI
{
    using FairyGUI;

    public class SpeedUpPropsUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(SpeedUpPropsNode.URL, typeof(SpeedUpPropsNode));
            UIObjectFactory.SetPackageItemExtension("ui://hjhe94y7gjn5u", typeof(SpeedUpPropsCellNode));
            UIObjectFactory.SetPackageItemExtension(UseSpeedUpPropsBtn.URL, typeof(UseSpeedUpPropsBtn));
            UIObjectFactory.SetPackageItemExtension("ui://hjhe94y7nj6017", typeof(DescNode));
        }
    }
}

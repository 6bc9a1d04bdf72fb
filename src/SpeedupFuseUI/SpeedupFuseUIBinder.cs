/*
 * Maps the ticket pack panel's URL to its class; call BindAll before creating the panel.
 */
namespace SpeedupFuseUI
{
    using FairyGUI;

    public class SpeedupFuseUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(SpeedupFuseTicketPackNode.URL, typeof(SpeedupFuseTicketPackNode));
        }
    }
}

/*
 * Wraps a button from the DailyQuestsUI package. Once the package data has built it, the button's
 * second controller and its first child are exposed as typed fields.
 */
namespace DailyQuestsUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class QuestsClaimBtn : GButton
    {
        public Controller status;
        public GLoader bg;
        public const string URL = "ui://s2u8cr0zcz3h8";

        public static QuestsClaimBtn CreateInstance()
        {
            // The cast only succeeds if this package item was mapped to this class through
            // UIObjectFactory before creation; otherwise it throws InvalidCastException.
            return (QuestsClaimBtn) UIPackage.CreateObject("DailyQuestsUI", "QuestsClaimBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(1);
            this.bg = (GLoader) base.GetChildAt(0);
        }
    }
}

/*
 * Hero icon for a battle preparation cell. It pairs a tick image at child 0 with a nested icon
 * component at child 1, and exposes controller 0 as tickStatus.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattlePrepareHeroCellHeroIconNode : GComponent
    {
        public Controller tickStatus;
        public GImage tickIconSprite;
        public GComponent iconNode;
        public const string URL = "ui://i5c3g3lse7qs64";

        public static BattlePrepareHeroCellHeroIconNode CreateInstance()
        {
            return (BattlePrepareHeroCellHeroIconNode) UIPackage.CreateObject("EducationUI", "BattlePrepareHeroCellHeroIconNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // tickStatus is the only controller read, and its page values are defined in the
            // package.
            this.tickStatus = base.GetControllerAt(0);
            this.tickIconSprite = (GImage) base.GetChildAt(0);
            this.iconNode = (GComponent) base.GetChildAt(1);
        }
    }
}

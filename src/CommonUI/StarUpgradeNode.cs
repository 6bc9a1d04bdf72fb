/*
 * Component from the CommonUI package that binds one controller and two lists after base
 * construction: minStarList from child 0 and maxStarList from child 1. Each list can then be
 * filled on its own.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class StarUpgradeNode : GComponent
    {
        public Controller status;
        public GList minStarList;
        public GList maxStarList;
        public const string URL = "ui://qplaitbvi3xstae4";

        public static StarUpgradeNode CreateInstance()
        {
            return (StarUpgradeNode) UIPackage.CreateObject("CommonUI", "StarUpgradeNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.minStarList = (GList) base.GetChildAt(0);
            this.maxStarList = (GList) base.GetChildAt(1);
        }
    }
}

/*
 * One star of the rating list, exposing only its first controller as status; the base build must
 * run first because it creates the controllers that GetControllerAt reads.
 */
namespace RateUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class RateStarNode : GComponent
    {
        public Controller status;
        public const string URL = "ui://95to1girvsb94";

        public static RateStarNode CreateInstance()
        {
            return (RateStarNode)UIPackage.CreateObject("RateUI", "RateStarNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
        }
    }
}

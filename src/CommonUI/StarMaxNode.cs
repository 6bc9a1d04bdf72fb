/*
 * Component from the CommonUI package whose child at index 0, a movie clip, is kept in starIdon
 * after base construction, so callers can control its playback.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class StarMaxNode : GComponent
    {
        public GMovieClip starIdon;
        public const string URL = "ui://qplaitbvv43mtae0";

        public static StarMaxNode CreateInstance()
        {
            return (StarMaxNode) UIPackage.CreateObject("CommonUI", "StarMaxNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.starIdon = (GMovieClip) base.GetChildAt(0);
        }
    }
}

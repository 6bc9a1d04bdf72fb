/*
 * Component from the CommonUI package with one controller and eight star images. They are bound by
 * index after base construction, so callers can show or hide single stars.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class PackageStarRangeNode2 : GComponent
    {
        public Controller status;
        public GImage star8;
        public GImage star7;
        public GImage star6;
        public GImage star5;
        public GImage star4;
        public GImage star3;
        public GImage star2;
        public GImage star1;
        public const string URL = "ui://qplaitbvozf7taf9";

        public static PackageStarRangeNode2 CreateInstance()
        {
            return (PackageStarRangeNode2) UIPackage.CreateObject("CommonUI", "PackageStarRangeNode2");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            // The order is reversed: child 0 is star8 and child 7 is star1. For example,
            // GetChildAt(2) becomes star6, since the star number equals 8 minus the index.
            this.star8 = (GImage) base.GetChildAt(0);
            this.star7 = (GImage) base.GetChildAt(1);
            this.star6 = (GImage) base.GetChildAt(2);
            this.star5 = (GImage) base.GetChildAt(3);
            this.star4 = (GImage) base.GetChildAt(4);
            this.star3 = (GImage) base.GetChildAt(5);
            this.star2 = (GImage) base.GetChildAt(6);
            this.star1 = (GImage) base.GetChildAt(7);
        }
    }
}

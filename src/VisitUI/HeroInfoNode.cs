/*
 * Binds five children by index: background label, cell image, close button, equip-hero node and
 * hero list. It exposes them for a containing window to fill and wire, and adds no behaviour in
 * Awake or Dispose.
 */
using UIWidgets;
using FairyGUI;
using EducationUI;
using CommonUI;
using ConfigData;
using GameLib.NotificationCenter;
using ConfigData;

namespace VisitUI
{
	public class HeroInfoNode : GComponent
    {
        public GLabel bg;
        public GImage cellBg;
        public GButton closeButton;
        public VisitEquipHeroNode heroInfo;
        public GList heroList;
		public const string URL = "ui://a7hat09kyfk6a";

		public override void ConstructFromResource() {
			base.ConstructFromResource();
			Awake ();
		}
		public override void Dispose ()
		{
			base.Dispose ();
		}

		void Awake ()
		{

		}

		public static HeroInfoNode CreateInstance ()
		{
			return (HeroInfoNode)UIPackage.CreateObject("VisitUI", "HeroInfoNode");
		} 

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GLabel)GetChildAt(0);
			cellBg = (GImage)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			// Child 3 must be created as VisitEquipHeroNode, or this direct cast throws.
			heroInfo = (VisitEquipHeroNode)GetChildAt(3);
			heroList = (GList)GetChildAt(4);
		}
	}
}

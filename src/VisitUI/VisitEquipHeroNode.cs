using FairyGUI;

namespace VisitUI
{
	/// <summary>
	/// The visited player's cowboy with the equipment and the four attributes; VisitHeroWindow fills
	/// it.
	/// </summary>
	public class VisitEquipHeroNode : GComponent
	{
		public GImage bg;
		public GComponent avatar;
		public GTextField nameLabel;
		public GComponent weaponIconNode;
		public GComponent armorIconNode;
		public GComponent healthNode;
		public GComponent damageNode;
		public GComponent bulletCountNode;
		public GComponent bulletFillNode;
		// The item id is made up within the package id (a7hat09k); no file gives it.
		public const string URL = "ui://a7hat09kvsnd1";

		public static VisitEquipHeroNode CreateInstance ()
		{
			return (VisitEquipHeroNode)UIPackage.CreateObject("VisitUI", "VisitEquipHeroNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			avatar = (GComponent)GetChildAt(1);
			nameLabel = (GTextField)GetChildAt(2);
			weaponIconNode = (GComponent)GetChildAt(3);
			armorIconNode = (GComponent)GetChildAt(4);
			healthNode = (GComponent)GetChildAt(5);
			damageNode = (GComponent)GetChildAt(6);
			bulletCountNode = (GComponent)GetChildAt(7);
			bulletFillNode = (GComponent)GetChildAt(8);
		}
	}
}

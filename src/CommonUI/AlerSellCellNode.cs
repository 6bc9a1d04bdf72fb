/*
 * Binds the sell cell's first controller and twelve children to fields when ConstructFromXML runs.
 * Those children include an EquipCellNode, a PropCellNode, plus and minus buttons and a GSlider.
 * They sit at scattered indexes between 1 and 18, so the unbound positions in between must stay in
 * place for each cast to hit the right object.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlerSellCellNode : GComponent
	{
		public Controller status;
		public GTextField title;
		public GLoader sellIcon;
		public EquipCellNode equipCellNode;
		public PropCellNode propCellNode;
		public GButton plusBtn;
		public GButton minusBtn;
		public GTextField sellCountLabel;
		public GSlider sliderNode;
		public GButton confirmBtn;
		public GButton closeButton;
		public GLoader getIcon;
		public GTextField getCountLabel;
		public const string URL = "ui://qplaitbvv9ultads";

		public static AlerSellCellNode CreateInstance()
		{
			return (AlerSellCellNode)UIPackage.CreateObject("CommonUI", "AlerSellCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			title = (GTextField)GetChildAt(1);
			sellIcon = (GLoader)GetChildAt(3);
			// Both cell types must be registered extensions for these two casts to succeed.
			equipCellNode = (EquipCellNode)GetChildAt(4);
			propCellNode = (PropCellNode)GetChildAt(5);
			plusBtn = (GButton)GetChildAt(7);
			minusBtn = (GButton)GetChildAt(8);
			sellCountLabel = (GTextField)GetChildAt(10);
			sliderNode = (GSlider)GetChildAt(12);
			confirmBtn = (GButton)GetChildAt(13);
			closeButton = (GButton)GetChildAt(14);
			getIcon = (GLoader)GetChildAt(16);
			getCountLabel = (GTextField)GetChildAt(18);
		}
	}
}

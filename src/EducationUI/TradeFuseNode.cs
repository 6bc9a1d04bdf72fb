/*
 * Typed FairyGUI binding pairing a level controller with a nested NpcTradeButton and a
 * BuildingIconNode.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class TradeFuseNode : GComponent
	{
		public Controller levelStatus;

		public NpcTradeButton fuseButton;

		public BuildingIconNode fuseAlertNode;

		public const string URL = "ui://i5c3g3lste2yadijo";

		public TradeFuseNode()
		{
		}

		public static TradeFuseNode CreateInstance()
		{
			return (TradeFuseNode)UIPackage.CreateObject("EducationUI", "TradeFuseNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			levelStatus = GetControllerAt(0);
			fuseButton = (NpcTradeButton)GetChildAt(0);
			// Children 0 and 1 must be instances of those custom classes, or these casts throw.
			fuseAlertNode = (BuildingIconNode)GetChildAt(1);
		}
	}
}

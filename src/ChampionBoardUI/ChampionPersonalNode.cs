/*
 * Shows the local player's own rank and cup count, read from CupRankDataHandler on each reload
 * rather than passed in. The cell must therefore be reloaded after that handler's values change.
 * The rank also picks the rankStatus page through RankingCommon, so the icon and the number always
 * come from the same value.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using CommonUI;

namespace ChampionBoardUI
{
	public class ChampionPersonalNode : FairyGUI.GComponent
	{
		public Controller rankStatus;
		public GComponent cupNode;
		public GTextField infoLabel;
		public GLoader rankIcon;
		public GTextField rankLabel;
		public GImage infoBg;

		public const string URL = "ui://nqyh9sctqbwfr";

		public void reload()
		{
			int rank = ConfigHandler<CupRankDataHandler>.Instance.rank;
			int cup = ConfigHandler<CupRankDataHandler>.Instance.cup;
			
			CupNode cupNode = this.cupNode as CupNode;
			rankStatus.selectedPage = RankingCommon.judgmentRankingIcon(rank);
			rankLabel.text = rank.toString();
			cupNode.countLabel.text = cup.toString();
		}

		public static ChampionPersonalNode CreateInstance()
		{
			return (ChampionPersonalNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionPersonalNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			rankStatus = GetControllerAt(0);
			cupNode = (GComponent)GetChildAt(0);
			infoLabel = (GTextField)GetChildAt(1);
			rankIcon = (GLoader)GetChildAt(2);
			rankLabel = (GTextField)GetChildAt(3);
			infoBg = (GImage)GetChildAt(4);
		}
	}
}

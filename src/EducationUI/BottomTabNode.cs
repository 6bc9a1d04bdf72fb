/*
 * Binds a bottom tab bar's controllers, images, labels, locked-tab buttons, graphs, guide node and
 * transitions from the package layout. Its only behavior is on the four locked buttons: each click
 * opens a TabLockedWindow through PopupManager, passing a key that names the tab ("tradeTab",
 * "battleTab", "weaponTab" or "matesTab"). Which tab shows, and whether the locked buttons are
 * visible, is left to the three controllers, which other code must switch.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using GameLib.CommonLib;

namespace EducationUI
{
	public class BottomTabNode: GComponent
	{
		public Controller page;
		public Controller unlockStatus;
		public Controller guideStatus;
		public GImage allButtonBackground;
		public GImage tabBackground;
		public GImage tab1Line;
		public GImage tab2Line;
		public GImage tab3Line;
		public GImage tab4Line;
		public GImage mantoTabImg;
		public GTextField mantoLabel;
		public GImage tradeTabImg;
		public GTextField tradeLabel;
		public GImage battleTabImg;
		public GTextField battleLabel;
		public GImage weaponTabImg;
		public GTextField weaponLabel;
		public GImage matesTabImg;
		public GTextField matesLabe;
		public LockedBtn tradeTabLockedBtn;
		public LockedBtn battleTabLockedBtn;
		public LockedBtn weaponTabLockedBtn;
		public LockedBtn matesTabLockedBtn;
		public GGraph tradeTabGraph;
		public GGraph battleTabGraph;
		public GGraph weaponTabGraph;
		public GGraph matesTabGraph;
		public UnlockGuide guideNode;
		public Transition mantoAni;
		public Transition orderAni;
		public Transition battleAni;
		public Transition shopAni;
		public Transition matesAni;
		public const string URL = "ui://i5c3g3lsa9boiab";

		/// <summary>
		/// FairyGUI's base ConstructFromResource calls ConstructFromXML, so the locked buttons are
		/// bound before Awake attaches handlers.
		/// </summary>
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Handlers are added once at construction; this class removes none of them.
		/// </summary>
		private void Awake()
		{
			battleTabLockedBtn.onClick.Add(BattleUnlock);
			weaponTabLockedBtn.onClick.Add(WeaponUnlock);
			tradeTabLockedBtn.onClick.Add(TradeUnlockWindow);
			matesTabLockedBtn.onClick.Add(MatesUnlockWindow);
		}

		private void BattleUnlock()
		{
			ShowWindow("battleTab");
		}

		private void WeaponUnlock()
		{
			ShowWindow("weaponTab");
		}

		private void TradeUnlockWindow()
		{
			ShowWindow("tradeTab");
		}

		private void MatesUnlockWindow()
		{
			ShowWindow("matesTab");
		}

		/// <summary>
		/// The status string is the only thing that varies between the four tabs; TabLockedWindow
		/// receives it as given.
		/// </summary>
		private void ShowWindow(string status)
		{
			var window = new TabLockedWindow(status);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		public static BottomTabNode CreateInstance()
		{
			return (BottomTabNode)UIPackage.CreateObject("EducationUI", "BottomTabNode");
		}

		/// <summary>
		/// Three controllers, 25 children and five transitions are bound by index; the indices must
		/// match the package's order, and a layout change that shifts a child breaks the cast for
		/// it and every child after it.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.page = this.GetControllerAt(0);
			this.unlockStatus = this.GetControllerAt(1);
			this.guideStatus = this.GetControllerAt(2);
			this.allButtonBackground = (GImage)this.GetChildAt(0);
			this.tabBackground = (GImage)this.GetChildAt(1);
			this.tab1Line = (GImage)this.GetChildAt(2);
			this.tab2Line = (GImage)this.GetChildAt(3);
			this.tab3Line = (GImage)this.GetChildAt(4);
			this.tab4Line = (GImage)this.GetChildAt(5);
			this.mantoTabImg = (GImage)this.GetChildAt(6);
			this.mantoLabel = (GTextField)this.GetChildAt(7);
			this.tradeTabImg = (GImage)this.GetChildAt(8);
			this.tradeLabel = (GTextField)this.GetChildAt(9);
			this.battleTabImg = (GImage)this.GetChildAt(10);
			this.battleLabel = (GTextField)this.GetChildAt(11);
			this.weaponTabImg = (GImage)this.GetChildAt(12);
			this.weaponLabel = (GTextField)this.GetChildAt(13);
			this.matesTabImg = (GImage)this.GetChildAt(14);
			this.matesLabe = (GTextField)this.GetChildAt(15);
			this.tradeTabLockedBtn = (LockedBtn)this.GetChildAt(16);
			this.battleTabLockedBtn = (LockedBtn)this.GetChildAt(17);
			this.weaponTabLockedBtn = (LockedBtn)this.GetChildAt(18);
			this.matesTabLockedBtn = (LockedBtn)this.GetChildAt(19);
			this.tradeTabGraph = (GGraph)this.GetChildAt(20);
			this.battleTabGraph = (GGraph)this.GetChildAt(21);
			this.weaponTabGraph = (GGraph)this.GetChildAt(22);
			this.matesTabGraph = (GGraph)this.GetChildAt(23);
			this.guideNode = (UnlockGuide)this.GetChildAt(24);
			this.mantoAni = this.GetTransitionAt(0);
			this.orderAni = this.GetTransitionAt(1);
			this.battleAni = this.GetTransitionAt(2);
			this.shopAni = this.GetTransitionAt(3);
			this.matesAni = this.GetTransitionAt(4);
		}
	}
}

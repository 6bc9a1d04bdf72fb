/*
 * A team slot in the team-choose window. It is either empty (the "short" page) or shows a foreman
 * avatar (the "unlock" page). It listens for foreman, weapon and armor reload messages and asks
 * ParentWindow to recompute combat power.
 */
using System;
using FairyGUI;
using FairyGUI.Utils;
using CommonUI;
using GameLib.NotificationCenter;
using UnityEngine;

namespace EducationUI
{
	public class BattlePrepareHeroNode: GComponent
	{
		public static BattlePrepareHeroNode CreateInstance()
		{
			return (BattlePrepareHeroNode)UIPackage.CreateObject("EducationUI", "BattlePrepareHeroNode");
		}

		public Controller state;
		public BattlePrepareHeroCellHeroIconNode foremanIconNode;
		public int Index;

		private ForemanData _foremanData;
		public BattleTeamChooseWindow ParentWindow;
		public const string URL = "ui://i5c3g3lsb4sxtadiqh";

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			state = GetControllerAt(0);
			// Only the controller and child 2 are bound.
			foremanIconNode = (BattlePrepareHeroCellHeroIconNode)GetChildAt(2);
		}

		public ForemanData ForemanData {
			get { return _foremanData; }
		}

		override public void ConstructFromResource ()
		{
			base.ConstructFromResource ();
			Awake ();
		}

		override public void Dispose ()
		{
			OnDestroy ();
			base.Dispose ();
		}

		private void Awake ()
		{
			// Acts only when the reloaded foreman's Id matches the bound one. It then rebinds to
			// the message's object and refreshes the parent's power.
			NotificationCenter.Default.Register ("ForemanDataReload", this, delegate(NotificationMessage msg) {
				ForemanData data = msg.UserInfo as ForemanData;

				if (_foremanData == null) {
					return;
				}

				if (data.Id != _foremanData.Id) {
					return;
				}

				reload (data);
				reloadView ();
			});

			// Weapon and armor list reloads are not filtered by foreman; they only trigger a power
			// refresh.
			NotificationCenter.Default.Register ("WeaponDataReloadListNotification", this, delegate(NotificationMessage msg) {
				reloadView ();
			});

			NotificationCenter.Default.Register ("ArmorDataReloadListNotification", this, delegate(NotificationMessage msg) {
				reloadView ();
			});
		}

		private void OnDestroy ()
		{
			NotificationCenter.Default.RemoveRegister ("ForemanDataReload", this, null);
			NotificationCenter.Default.RemoveRegister ("WeaponDataReloadListNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("ArmorDataReloadListNotification", this, null);
			// Clearing ParentWindow makes any later reloadView call do nothing.
			ParentWindow = null;
		}

		private void reloadView ()
		{
			if (ParentWindow != null) {
				ParentWindow.ReloadPowerView ();
			}
		}

		/// <summary>
		/// A null foremanData switches to the "short" page and leaves the avatar untouched.
		/// </summary>
		public void reload (ForemanData foremanData)
		{
			_foremanData = foremanData;

			if (_foremanData == null) {
				state.selectedPage = "short";
				return;
			}

			state.selectedPage = "unlock";
			ForemanAvatarNode heroNode = foremanIconNode.iconNode as ForemanAvatarNode;
			heroNode.reload (_foremanData);
		}

	}
}

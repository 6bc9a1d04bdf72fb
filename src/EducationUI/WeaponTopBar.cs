/*
 * Shows the shop header for the selected tab and, while that tab's system is still locked, a lock
 * group with its unlock exp and level. Tab changes and UnlockSystemReloadData notifications for
 * either system rerun Reload, and the registration made in Awake is removed in OnDestroy, called
 * from Dispose.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using GameNotificationCenter = GameLib.NotificationCenter.NotificationCenter;
using GameNotificationMessage = GameLib.NotificationCenter.NotificationMessage;

namespace EducationUI
{
	public class WeaponTopBar : GComponent
	{
		/// <summary>
		/// Holds WestShop or DecorationShop. It starts at 0, so Awake's Reload shows the western
		/// header, and assigning 0 first triggers no reload.
		/// </summary>
		private int _tab;

		public Controller status;

		public SubBarTitleNode barTitle;

		public GImage lockIcon;

		public GTextField levelLabel;

		public GGroup lockGroup;

		public const int WestShop = 0;

		public const int DecorationShop = 1;

		public const string URL = "ui://i5c3g3lsv7mx56";

		public int Tab
		{
			get
			{
				return this._tab;
			}
			set
			{
				// Reloads only on a real change.
				if (this._tab != value)
				{
					this._tab = value;
					this.Reload();
				}
			}
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.Awake();
		}

		public override void Dispose()
		{
			this.OnDestroy();
			base.Dispose();
		}

		private void Awake()
		{
			GameNotificationCenter.Default.Register("UnlockSystemReloadData", this, delegate(GameNotificationMessage msg)
			{
				string systemName = ObjectConvert.toString(msg.Source, null);
				if (systemName == "decoration" || systemName == "westShop")
				{
					this.Reload();
				}
			});
			this.Reload();
		}

		private void OnDestroy()
		{
			GameNotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this, null);
		}

		private void Reload()
		{
			// Hidden first, so an unlocked system shows no lock.
			this.lockGroup.visible = false;
			// The controller page equals the tab value: 0 for the western shop, 1 for decorations.
			this.status.selectedIndex = this._tab;
			if (this._tab == WestShop)
			{
				if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("westShop", null))
				{
					int unlockLevel = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("westShop");
					int unlockExp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp("westShop");
					this.lockGroup.visible = true;
					// Exp is formatted through ObjectConvert.toMPString and the level as a plain
					// number.
					this.levelLabel.text = string.Format(Common.LocalizedStringForKey("unlock at exp {0} in Lv.{1}", true), ObjectConvert.toMPString(unlockExp), unlockLevel);
				}
			}
			else
			{
				// Any tab value other than WestShop is treated as the decoration shop.
				if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("decoration", null))
				{
					int unlockLevel = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("decoration");
					int unlockExp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp("decoration");
					this.lockGroup.visible = true;
					this.levelLabel.text = string.Format(Common.LocalizedStringForKey("unlock at exp {0} in Lv.{1}", true), ObjectConvert.toMPString(unlockExp), unlockLevel);
				}
			}
		}

		public static WeaponTopBar CreateInstance()
		{
			return (WeaponTopBar)UIPackage.CreateObject("EducationUI", "WeaponTopBar");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Controller and children are bound by index and must match the package order.
			this.status = base.GetControllerAt(0);
			this.barTitle = (SubBarTitleNode)base.GetChildAt(0);
			this.lockIcon = (GImage)base.GetChildAt(1);
			this.levelLabel = (GTextField)base.GetChildAt(2);
			this.lockGroup = (GGroup)base.GetChildAt(3);
		}
	}
}

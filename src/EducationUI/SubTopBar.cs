/*
 * Holds several sub bars plus share, speed-up and upgrade-all buttons. Construction subscribes to
 * UnlockSystemReloadData to reveal the speed-up button when its Source is "speedUpProps", and
 * Dispose unsubscribes. Upgrade-all shows a confirmation window while the tips preference is 0.
 * Otherwise it batch-upgrades at once and opens a not-enough window when that fails.
 */
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using UnityEngine;

namespace EducationUI
{
	public class SubTopBar : GComponent
	{
		public Controller status;
		public Controller btnStatus;
		public MantoTopBar mantoBar;
		public TradeTopBar tradeBar;
		public WeaponTopBar weaponBar;
		public MatesTopBar matesBar;
		public BattlePrepareTopBar battlePrepareBar;
		public GButton shareBtn;
		public SpeedUpPropsBtn speedupBtn;
		public GButton upAllBtn;

		public const string URL = "ui://i5c3g3lsng5n59";

		public override void ConstructFromResource()
		{
			// The base call fills the child fields through ConstructFromXML before upAllBtn is
			// used below.
			base.ConstructFromResource();

			NotificationCenter.Default.Register("UnlockSystemReloadData", this, (msg) => {
				// Reads Source, not UserInfo, unlike the other handlers in these bars.
				var data = ObjectConvert.toString(msg.Source);
				if (data == "speedUpProps")
				{
					// The button is only ever shown here, never hidden again.
					speedupBtn.visible = true;
				}
			});

			upAllBtn.onClick.Add(upAllBtnEvent);

		}

		public override void Dispose ()
		{
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this);
            base.Dispose ();
		}

		private void upAllBtnEvent()
		{
			// Unity's PlayerPrefs.GetInt returns 0 for a missing key, so the confirmation window
			// appears until the key holds another value.
			if (PlayerPrefs.GetInt ("batchUpgradeForemanTipsKey") == 0)
			{
				SingletonData<PopupManager>.Instance.ShowWindow<UpgradeAllWindow> ();
			}
			else
			{
				var result = DataHandler<ForemanDataHandler>.Instance.BatchUpgradeForemans();
				// A false result from the batch upgrade opens UpgradeAllNoEnoughWindow.
				if(!result)
				{
					SingletonData<PopupManager>.Instance.ShowWindow<UpgradeAllNoEnoughWindow> ();
				}
			}
		}

		public static SubTopBar CreateInstance()
		{
			return (SubTopBar)UIPackage.CreateObject("EducationUI", "SubTopBar");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			btnStatus = GetControllerAt(1);
			mantoBar = (MantoTopBar)GetChildAt(0);
			tradeBar = (TradeTopBar)GetChildAt(1);
			weaponBar = (WeaponTopBar)GetChildAt(2);
			matesBar = (MatesTopBar)GetChildAt(3);
			battlePrepareBar = (BattlePrepareTopBar)GetChildAt(4);
			shareBtn = (GButton)GetChildAt(5);
			speedupBtn = (SpeedUpPropsBtn)GetChildAt(6);
			upAllBtn = (GButton)GetChildAt(7);
		}
	}
}

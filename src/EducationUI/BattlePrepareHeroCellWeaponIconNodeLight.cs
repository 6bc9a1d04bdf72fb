/*
 * Shows a weapon icon with stars and an optional name, switching the status controller between
 * "normal" and "sketch" (empty). SetInstanceId resolves a cached weapon instance to its config and
 * remembers the last id so that repeated calls are skipped. ReloadView and SetConfigData draw
 * straight from a config.
 */
using CommonUI;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace EducationUI
{
	public class BattlePrepareHeroCellWeaponIconNodeLight: GComponent
	{
		public static BattlePrepareHeroCellWeaponIconNodeLight CreateInstance()
		{
			return (BattlePrepareHeroCellWeaponIconNodeLight)UIPackage.CreateObject("EducationUI", "BattlePrepareHeroCellWeaponIconNodeLight");
		}

		public Controller status;
		public GImage nameLabelBg;
		public GImage bg;
		public GImage sketchBg;
		public GImage iconSketchSprite;
		public GLoader iconSprite;
		public GTextField nameLabel;
		public GComponent starNode;
		public const string URL = "ui://i5c3g3lsjnenadida";

		private int _instanceId;

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			nameLabelBg = (GImage)GetChildAt(0);
			bg = (GImage)GetChildAt(1);
			sketchBg = (GImage)GetChildAt(2);
			iconSketchSprite = (GImage)GetChildAt(3);
			iconSprite = (GLoader)GetChildAt(4);
			nameLabel = (GTextField)GetChildAt(5);
			starNode = (GComponent)GetChildAt(6);
		}

		public void SetInstanceId (int instanceId, bool showName = false)
		{
			// _instanceId starts at 0, so a first call with 0 returns here without calling
			// ReloadNullView and leaves the layout's initial page as it is.
			if (_instanceId == instanceId) {
				return;
			}

			_instanceId = instanceId;

			if (instanceId == 0) {
				ReloadNullView ();
				return;
			}
			WeaponData weaponData = DataHandler<WeaponDataHandler>.Instance.GetCacheData (instanceId);
			if (weaponData == null) {
				// Resetting to 0 makes a later call with the same id try the lookup again instead
				// of being skipped.
				_instanceId = 0;
				ReloadNullView ();
				return;
			}

			// The config is looked up by ConfigId. A null config falls through to the sketch
			// branch in ReloadView.
			WeaponConfig cfg = DataHandler<WeaponDataHandler>.Instance.GetConfigData (weaponData.ConfigId);


			ReloadView (cfg, showName);

		}

		private void ReloadNullView ()
		{
			nameLabel.text = string.Empty;
			nameLabelBg.visible = false;
			status.selectedPage = "sketch";
		}

		/// <summary>
		/// Stars show the config's DefaultGrade, not the instance's grade. When showName is false,
		/// nameLabelBg keeps whatever visibility it already had.
		/// </summary>
		public void ReloadView (WeaponConfig data, bool showName = false)
		{
			nameLabel.text = string.Empty;
			if (data != null) {
				status.selectedPage = "normal";
				iconSprite.url = data.GetObjectData.FullUrl;

				StarGradeNode starGradeNode = starNode as StarGradeNode;
				starGradeNode.reload (data.DefaultGrade);

				if (showName) {
					nameLabel.text = Common.LocalizedStringForKey (data.GetObjectData.Title, true);
					nameLabelBg.visible = (nameLabel.text.Length != 0);
				}
			} else {
				nameLabel.text = string.Empty;
				nameLabelBg.visible = false;

				status.selectedPage = "sketch";
			}
		}

		/// <summary>
		/// Draws without touching _instanceId, so a later SetInstanceId with the old id is still
		/// skipped.
		/// </summary>
		public void SetConfigData (WeaponConfig data, bool showName = false)
		{
			ReloadView (data, showName);
		}
	}
}

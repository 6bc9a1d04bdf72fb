/*
 * Drives the bag entry button. A click opens the backpack window, clears the stored new-decoration
 * list and refreshes the red point. The red point is shown whenever that stored list is non-null,
 * and a purchase result notification also refreshes it. Reload must be given the owning
 * EntryComboBox before any click or notification arrives, because every refresh calls
 * ReloadDropBtn on it. Reload also records the red point state under "bag" in the combo box's
 * bools.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;

namespace EducationUI
{
	public class BagNotification
	{
		public const string Click = "BagClickNotification";
	}

	public class BagButton : FairyGUI.GButton , IEntryButton
	{
		private EntryComboBox _comboBoxNode;
		
		public const string URL = "ui://i5c3g3lsp9a2o";

		public GImage background;
		public GTextField bagLabel;
		public GImage redPoint;
		public GGraph guideTouch;
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

		public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
		}

		void Awake()
		{
			onClick.Add(BagBtnEvent);

			NotificationCenter.Default.Register("BuyDecorationResult", this, delegate(NotificationMessage msg)
			{
				ReloadBagBtn();
			});
		}

		void OnDestroy()
		{
			NotificationCenter.Default.RemoveRegister("BuyDecorationResult", this, null);
		}

		public void Reload(EntryComboBox node)
		{
			_comboBoxNode = node;
			ReloadBagBtn();
			// Removing the key first keeps it from being added twice when Reload runs more than
			// once.
			_comboBoxNode.bools.Remove("bag");
			_comboBoxNode.bools.Add("bag", redPoint.visible);
		}
		
		void BagBtnEvent()
		{
			NotificationCenter.Default.Post("GuideStepInTouchBagToDecorationNotification", null);
			PopupManager.Instance.ShowWindow<BackpackWindow>();
			Common.SetObjectToUserDefaults(null, "newDecorationList");
			// This check runs before ReloadBagBtn, so the click notification is posted only if the
			// red point was showing when the button was tapped.
			if (redPoint.visible)
			{
				NotificationCenter.Default.Post(BagNotification.Click);
			}
			_comboBoxNode.currentDelay = 0;
			ReloadBagBtn();
		}

		public void ReloadBagBtn()
		{
			var newArr = Common.ObjectFromUserDefaults("newDecorationList") as List<object>;
			redPoint.visible = !ObjectConvert.isNull(newArr);

			_comboBoxNode.ReloadDropBtn();
		}

		public static BagButton CreateInstance()
		{
			return (BagButton)UIPackage.CreateObject("EducationUI", "BagButton");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// These child indices follow the component's child order in the UI package, so
			// reordering the layout breaks these casts.
			background = (FairyGUI.GImage)this.GetChildAt(0);
			bagLabel = (FairyGUI.GTextField)this.GetChildAt(1);
			redPoint = (FairyGUI.GImage)this.GetChildAt(2);
			guideTouch = (FairyGUI.GGraph)this.GetChildAt(3);
		}
	}
}

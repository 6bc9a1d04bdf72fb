/*
 * Drives the cowboy entry button, whose red point lights when a cowboy package is held or a piece
 * can be composed. Package and piece reload notifications refresh it, and a click opens the cowboy
 * window. Unlike the bag and challenge buttons, its refresh returns early if no EntryComboBox is
 * attached yet. Once a combo box is attached, the refresh also lights the box's red point while
 * the box is hidden, and it drives the box's new bubble.
 */
using FairyGUI;
using GameLib.NotificationCenter;

namespace EducationUI
{
	public class CowboyBtn : FairyGUI.GButton,IEntryButton
	{
		private EntryComboBox _comboBoxNode;

		/// <summary>
		/// Below this total siphon count across packages, the new bubble mirrors the red point. For
		/// example, a count of 4 shows the bubble when the red point is lit, while a count of 5
		/// hides it.
		/// </summary>
		private const int _siphonMaxCountForNewTra = 5;

		public GGraph guideTouch;
		public GImage bg;
		public GTextField label;
		public GImage redPoint;

		public const string URL = "ui://i5c3g3lso69ttadirn";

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
			onClick.Add(CowboyBtnEvent);

			NotificationCenter.Default.Register("CowboyPackageDataReload", this, delegate
			{
				ReloadCowboyBtn();
			});

			NotificationCenter.Default.Register("CowboyPieceDataReload", this, delegate
			{
				ReloadCowboyBtn();
			});
		}

		public void Reload(EntryComboBox node)
		{
			_comboBoxNode = node;
			ReloadCowboyBtn();
			_comboBoxNode.bools.Remove("cowboy");
			_comboBoxNode.bools.Add("cowboy", redPoint.visible);
		}

		void OnDestroy()
		{
			NotificationCenter.Default.RemoveRegister("CowboyPackageDataReload", this, null);
			NotificationCenter.Default.RemoveRegister("CowboyPackageUseResult", this, null);
			NotificationCenter.Default.RemoveRegister("CowboyPieceDataReload", this, null);
		}

		void CowboyBtnEvent()
		{
			NotificationCenter.Default.Post("GuideStepInTouchCowboyBtnNotification", null);
			PopupManager.Instance.ShowWindow<CowboyWindow>();
			_comboBoxNode.currentDelay = 0;
		}

		void ReloadCowboyBtn()
		{
			redPoint.visible = DataHandler<CowboyPackageDataHandler>.Instance.HasCowboyPackage() ||
			                   DataHandler<CowboyPieceDataHandler>.Instance.hadCanComposePiece();
			// _comboBoxNode stays null until Reload supplies it, and the notifications registered
			// in Awake can fire before then.
			if (_comboBoxNode == null)
			{
				return;
			}
			// This step only turns the combo box red point on; nothing here turns it off.
			if (redPoint.visible && _comboBoxNode.state == BoxState.hidden)
			{
				_comboBoxNode.redPoint.visible = true;
			}

			if (DataHandler<CowboyPackageDataHandler>.Instance.AllPackageSiphonCount() < _siphonMaxCountForNewTra)
			{
				_comboBoxNode.SetNewBubbleVisible(redPoint.visible);
			}
			else
			{
				_comboBoxNode.SetNewBubbleVisible(false);
			}

			_comboBoxNode.ReloadDropBtn();
		}

		public static CowboyBtn CreateInstance()
		{
			return (CowboyBtn)UIPackage.CreateObject("EducationUI", "CowboyBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			guideTouch = (FairyGUI.GGraph)this.GetChildAt(0);
			bg = (FairyGUI.GImage)this.GetChildAt(1);
			label = (FairyGUI.GTextField)this.GetChildAt(2);
			redPoint = (FairyGUI.GImage)this.GetChildAt(3);
		}
	}
}

/*
 * Shows a popup about an item slot, in one of two modes chosen by the constructor. With slot data,
 * the confirm button shows the unlock price and opens a spend confirmation. That confirmation's
 * callback asks the slot handler to unlock the slot and passes any error code to the popup
 * manager. Without slot data, the window is a plain notice whose confirm button only closes it.
 * The title and content labels are overwritten only when non-null strings were passed in.
 */
using UnityEngine;
using FairyGUI;

namespace EducationUI
{
	/// <summary>
	/// 插槽解锁窗口
	/// </summary>
	public class UnlockedSlotWindow : PopupWindow<UnlockedSlotPopupWindow>
	{
		string _title;
		string _content;
		string _btnText;

		FuseSlotConfig _slotConfig;
		FuseSlotData _slotData;

		public UnlockedSlotWindow(FuseSlotData fuseSlotData, string title, string content)
		{
			_slotData = fuseSlotData;
			// The config is looked up once by slot id. BuySlotEvent and confirmUnlockEvent both
			// read its UnlockCostId, so fuseSlotData must not be null here.
			_slotConfig = FuseSlotDataHandler.Instance.GetConfigData(_slotData.Id);
			PackageName = "EducationUI";
			ResourceName = "UnlockedSlotPopupWindow";
			_title = title;
			_content = content;

		}

		public UnlockedSlotWindow(string title, string content)
		{
			PackageName = "EducationUI";
			ResourceName = "UnlockedSlotPopupWindow";
			_title = title;
			_content = content;
		}

		protected override void OnInit()
		{
			base.OnInit();
            var confirmButton = _mainNode.confirmButton as CommonUI.AlertConfirmButton;
			// Only the three-argument constructor sets _slotData, so its presence selects buy
			// mode. The two-argument constructor also leaves _slotConfig null, and that is never
			// read in this branch.
			if (_slotData != null)
			{
				confirmButton.onClick.Add(BuySlotEvent);
				confirmButton.costLabel.text = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_slotConfig.UnlockCostId).Count.toString();
			}
			else
			{
				confirmButton.status.selectedPage = "sure";
				confirmButton.title = "sure";
				confirmButton.onClick.Add(SureEvent);
			}

			_mainNode.closeButton.onClick.Add(CloseBtnEvent);
			if(_title != null)
			{
				_mainNode.titleLabel.text = _title;
			}

			if(_content != null)
			{
				_mainNode.contentLabel.text = _content;
			}
		}



		/// <summary>
		/// 买插槽的点击事件
		/// </summary>
		void BuySlotEvent()
		{	
			string title = Common.LocalizedStringForKey("unlock slot");
			string content = Common.LocalizedStringForKey("to unlock slot?");
			string costString = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_slotConfig.UnlockCostId).Count.toString();
			SpendConfirmWindow confirmWindow = new SpendConfirmWindow(title, content, costString , "sure", confirmUnlockEvent);
			SingletonData<PopupManager>.Instance.ShowWindow(confirmWindow);
			// This window closes right after the confirmation is shown, so confirmUnlockEvent
			// later runs on a closed window and uses only the stored _slotData and _slotConfig.
			CloseBtnEvent();
		}

		/// <summary>
		/// 确认消费购买
		/// </summary>
		void confirmUnlockEvent()
		{
			ServerErrorCode errorCode = FuseSlotDataHandler.Instance.WebUnlockSlot(_slotData.Id);
			long costCount = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_slotConfig.UnlockCostId).Count;

			if (errorCode != ServerErrorCode.NONE)
			{
				if (errorCode == ServerErrorCode.DOLLAR_NOT_ENOUGH)
				{
					// The shortfall is computed from the same first-cost count shown on the
					// button. BuySlotEvent is handed along as the callback, so the error handling
					// can restart the purchase confirmation.
					long lackCount = ResourceDataHandler.Instance.GetLackCount(2, costCount);
					PopupManager.ProcessErrorCodeForLackCount(errorCode, lackCount, BuySlotEvent);
				}
				else
				{
					PopupManager.ProcessErrorCode(errorCode);
				}
			}else{

				// The boost check runs only when the unlock succeeded and actually cost something;
				// a zero-cost unlock skips it.
				if(costCount > 0){
					BoostDataHandler.Instance.checkShow("BoostUsageDollarCount");
				}
			}
		}

		/// <summary>
		/// 单纯的提示内容
		/// </summary>
		void SureEvent()
		{
			CloseBtnEvent();
		}
	}
}

/*
 * Shows a small panel beside a fuse slot that offers to finish the fuse early through either of
 * two buttons, and keeps both prices and their affordability marks current. A one-second timer and
 * the ResourceUIReload notification both refresh the view. Once the window is shown, a second
 * timer closes it when the slot's remaining time runs out. A speed-up locks its button until
 * SpeedUpFuseResult arrives; that result closes the window on success or unlocks both buttons.
 * Dispose removes the timers, listeners, click handlers and the package.
 */
using EducationUI;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using UnityEngine;

public class SpeedupFuseWindow : PopupWindow<SpeedupFusePopupNode>
{
	private FuseSlotData _fuseSlotData;

	private BaseUISource _uiSource;

	private Vector2 _slotXY;

	public SpeedupFuseWindow(FuseSlotData fuseSlotData, Vector2 xy)
	{
		_uiSource = new BaseUISource(true, "EducationUI");
		AddUISource(_uiSource);
		base.PackageName = "EducationUI";
		base.ResourceName = "SpeedupFusePopupNode";
		BackgroundAlpha = 0f;
		_fuseSlotData = fuseSlotData;
		_slotXY = xy;
	}

	protected override void OnInit()
	{
		base.OnInit();
		// The mask stays hidden until OnShown makes it visible.
		_mainNode.mask.visible = false;
		_mainNode.speedupFuseTicketPaceNode.y = _slotXY.y;
		// Centres the arrow on the slot's x coordinate: with x = 200 and an arrow 40 wide, the
		// arrow's x becomes 180.
		_mainNode.speedupFuseTicketPaceNode.arrowNode.x = _slotXY.x - _mainNode.speedupFuseTicketPaceNode.arrowNode.actualWidth / 2f;
		reloadView();
		// A repeat count of 0 keeps this timer running until OnDestroy removes it.
		Timers.inst.Add(1f, 0, reloadView);
		_mainNode.speedupFuseTicketPaceNode.secIconBtn.onClick.Add(SpeedupFuseByDollar);
		_mainNode.speedupFuseTicketPaceNode.firIconBtn.onClick.Add(SpeedupFuseByTicket);
		_mainNode.fullBtn.onClick.Add(CloseBtnEvent);
		NotificationCenter.Default.Register("ResourceUIReload", this, delegate
		{
			reloadView();
		});
		NotificationCenter.Default.Register("SpeedUpFuseResult", this, delegate(NotificationMessage msg)
		{
			HTTPMessage hTTPMessage = msg.UserInfo as HTTPMessage;
			if ((int)hTTPMessage.ErrorCode == 0)
			{
				CloseBtnEvent();
			}
			else
			{
				_mainNode.speedupFuseTicketPaceNode.secIconBtn.touchable = true;
				_mainNode.speedupFuseTicketPaceNode.firIconBtn.touchable = true;
			}
		});
	}

	protected override void OnShown()
	{
		base.OnShown();
		_mainNode.mask.visible = true;
		Timers.inst.Add(1f, 0, checkFuseSlotData);
	}

	/// <summary>
	/// Closes as soon as the slot's remaining time reaches zero or goes below it.
	/// </summary>
	private void checkFuseSlotData(object param = null)
	{
		if (_fuseSlotData.RemainTime <= 0)
		{
			CloseBtnEvent();
		}
	}

	private void reloadView(object param = null)
	{
		int speedUpCostTicketCount = _fuseSlotData.SpeedUpCostTicketCount;
		_mainNode.speedupFuseTicketPaceNode.firIconBtn.title = ObjectConvert.toMPString(speedUpCostTicketCount);
		// Each button's enough or notEnough page shows whether the current balance covers that
		// button's cost.
		bool isTicketEnough = DataHandler<ResourceDataHandler>.Instance.CheckEnough(7, speedUpCostTicketCount);
		_mainNode.speedupFuseTicketPaceNode.firIconBtn.resourceEnough.selectedPage = ((!isTicketEnough) ? "notEnough" : "enough");
		long count = _fuseSlotData.SpeedUpCostData.Count;
		_mainNode.speedupFuseTicketPaceNode.secIconBtn.title = ObjectConvert.toMPString(count);
		bool isDollarEnough = DataHandler<ResourceDataHandler>.Instance.CheckEnough(2, count);
		_mainNode.speedupFuseTicketPaceNode.secIconBtn.resourceEnough.selectedPage = ((!isDollarEnough) ? "notEnough" : "enough");
	}

	public override void Dispose()
	{
		OnDestroy();
		base.Dispose();
	}

	private void OnDestroy()
	{
		NotificationCenter.Default.RemoveRegister("SpeedUpFuseResult", this);
		NotificationCenter.Default.RemoveRegister("ResourceUIReload", this);
		_mainNode.speedupFuseTicketPaceNode.secIconBtn.onClick.Remove(SpeedupFuseByDollar);
		_mainNode.speedupFuseTicketPaceNode.firIconBtn.onClick.Remove(SpeedupFuseByTicket);
		_mainNode.fullBtn.onClick.Remove(CloseBtnEvent);
		Timers.inst.Remove(checkFuseSlotData);
		Timers.inst.Remove(reloadView);
		_uiSource.RemovePackage();
	}

	private void SpeedupFuseByTicket()
	{
	}

	private void SpeedupFuseByDollar()
	{
		// On a DOLLAR_NOT_ENOUGH error, the missing amount is computed from the current cost and
		// passed to the error popup, with this method as the callback.
		ServerErrorCode serverErrorCode = DataHandler<FuseSlotDataHandler>.Instance.WebSpeedUpFuse(_fuseSlotData.Id, "isUsingDollar");
		long count = _fuseSlotData.SpeedUpCostData.Count;
		if ((int)serverErrorCode != 0)
		{
			if (serverErrorCode == ServerErrorCode.DOLLAR_NOT_ENOUGH)
			{
				long lackCount = DataHandler<ResourceDataHandler>.Instance.GetLackCount(2, count);
				PopupManager.ProcessErrorCodeForLackCount(serverErrorCode, lackCount, SpeedupFuseByDollar);
			}
			else
			{
				PopupManager.ProcessErrorCode(serverErrorCode);
			}
		}
		else
		{
			// The boost usage check runs only when the speed-up actually cost something.
			if (count > 0)
			{
				DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
			}
			// Only this button is locked here; SpeedUpFuseResult then either closes the window or
			// unlocks both buttons.
			_mainNode.speedupFuseTicketPaceNode.secIconBtn.touchable = false;
			if (GlobalController.Instance.IsEduScene())
			{
				GameSoundManager.playSFX(CommonDefine.FuseCompleteSFX);
			}
		}
	}
}

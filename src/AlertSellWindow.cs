/*
 * Sell dialog for either one equipment item or a stack of an object, where the count is chosen by
 * slider or by press-and-hold plus/minus buttons and the payout is unit price times count. OnInit
 * picks the "equip" or "obj" page and sets _maxCount. Slider, buttons and timers all update
 * _sellCount, and every path except the slider calls Reload to clamp it and refresh the labels and
 * slider. Confirm sends the matching sell request and closes only on ServerErrorCode.Ok.
 */
using FairyGUI;
using CommonUI;

public class AlertSellWindow : PopupWindow<AlertSellNode>
{
	private BaseUISource _uiSource;
	private ObjectConfig _objData;
	private IEquipmentData _equipData;
	private long _sellCount;
	private long _maxCount;
	private long _unitPrice;
	private int _speedupCount;
	private bool _isAdd;

	public AlertSellWindow(ObjectConfig objData)
	{
		_objData = objData;
		_uiSource = new BaseUISource(true, "CommonUI");
		AddUISource(_uiSource);
		PackageName = "CommonUI";
		ResourceName = "AlertSellNode";
	}

	/// <summary>
	/// The type argument is not stored; the equipment's own Type decides weapon or armor at confirm
	/// time.
	/// </summary>
	public AlertSellWindow(IEquipmentData equipData, SellObjectType type)
	{
		_equipData = equipData;
		_objData = equipData.Config.GetObjectData;
		_uiSource = new BaseUISource(true, "CommonUI");
		AddUISource(_uiSource);
		PackageName = "CommonUI";
		ResourceName = "AlertSellNode";
	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();
	}

	protected override void OnInit()
	{
		base.OnInit();
		_mainNode.cellNode.sliderNode.onChanged.Add(slideEvent);
		// Equipment caps the count at 1; only the object page gets the hold-to-repeat plus and
		// minus handlers.
		if (!ObjectConvert.isNull(_equipData))
		{
			mainNode.status.selectedPage = "equip";
			mainNode.cellNode.equipCellNode.Reload(_equipData);
			_maxCount = 1;
		}
		else
		{
			mainNode.status.selectedPage = "obj";
			mainNode.cellNode.sellIcon.icon = _objData.FullUrl;
			_maxCount = _objData.numerableInst.count;
			mainNode.cellNode.plusBtn.onTouchBegin.Add(ClickAddEvent);
			mainNode.cellNode.plusBtn.onTouchEnd.Add(StopEvent);
			mainNode.cellNode.minusBtn.onTouchBegin.Add(ClickSubtractEvent);
			mainNode.cellNode.minusBtn.onTouchEnd.Add(StopEvent);
		}

		_sellCount = 1;
		mainNode.cellNode.title.text = Common.LocalizedStringForKey(_objData.Title);

		// Unit price is the count of the first reward configured for the object, and that reward's
		// key picks the icon of what the player receives.
		var product = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(_objData.RewardId);
		_unitPrice = product.Count;
		var config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(product.Key);
		mainNode.cellNode.getIcon.icon = config.FullUrl;
		mainNode.cellNode.confirmBtn.onClick.Add(ConfirmBtnEvent);
		mainNode.cellNode.closeButton.onClick.Add(CloseBtnEvent);
		Reload();
	}

	void slideEvent()
	{
		double value = _mainNode.cellNode.sliderNode.value;
		// The slider is a 0 to 100 percentage, e.g. value 50 with _maxCount 8 gives 50*8/100 = 4;
		// a result of 0 is raised to 1 so the dialog never offers zero items.
		var count = (value * _maxCount / 100).toLong(0);
		_sellCount = count > 0 ? count : 1;
		mainNode.cellNode.sellCountLabel.text = _sellCount.toMPString();
		var getCount = _unitPrice * _sellCount;
		mainNode.cellNode.getCountLabel.text = getCount.toMPString();
	}

	void Reload()
	{
		// Clamps only in the direction of the last press: after an add the count is capped at
		// _maxCount, after a subtract it is floored at 1.
		_sellCount = _isAdd ? Mathl.Min(_sellCount, _maxCount) : Mathl.Max(_sellCount, 1);
		mainNode.cellNode.sellCountLabel.text = _sellCount.toMPString();
		var getCount = _unitPrice * _sellCount;
		mainNode.cellNode.getCountLabel.text = getCount.toMPString();

		// Writes the count back as a percentage, e.g. 3 of 12 gives 25.
		_mainNode.cellNode.sliderNode.value = (double) _sellCount / (double) _maxCount * 100;
	}

	void ClickAddEvent()
	{
		_isAdd = true;
		TouchBegin();
	}

	void ClickSubtractEvent()
	{
		_isAdd = false;
		TouchBegin();
	}

	void TouchBegin()
	{
		_sellCount += _isAdd ? 1 : -1;
		Reload();
		// If the button is still held after 0.3 seconds, DelayEvent starts a 0.1 second timer that
		// repeats until StopEvent.
		Timers.inst.Add(0.3f, 1, DelayEvent);
	}

	void DelayEvent(object param)
	{
		_speedupCount = 1;
		Timers.inst.Add(0.1f, -1, SpeedupEvent);
	}

	void SpeedupEvent(object param)
	{
		// The step grows each tick: 2, then 3, then 4, so a long hold moves quickly and Reload
		// clamps any overshoot.
		_speedupCount++;
		_sellCount += _isAdd ? _speedupCount : -_speedupCount;
		Reload();
	}

	void StopEvent()
	{
		// Removing both timers covers a release before the 0.3 second delay fires as well as
		// after.
		Timers.inst.Remove(SpeedupEvent);
		Timers.inst.Remove(DelayEvent);
	}

	void ConfirmBtnEvent()
	{
		if (!ObjectConvert.isNull(_equipData))
		{
			if (_equipData.Type == EquipmentType.Weapon)
			{
				var error = ConfigHandler<ObjectDataHandler>.Instance.WebSellWeapon(_equipData.Id);
				if (error != ServerErrorCode.Ok)
				{
					PopupManager.ProcessErrorCode(error);
				}
				else
				{
					CloseBtnEvent();
				}
			}
			else if (_equipData.Type == EquipmentType.Armor)
			{
				var error = ConfigHandler<ObjectDataHandler>.Instance.WebSellArmor(_equipData.Id);
				if (error != ServerErrorCode.Ok)
				{
					PopupManager.ProcessErrorCode(error);
				}
				else
				{
					CloseBtnEvent();
				}
			}
		}
		else
		{
			// Only object sales send _sellCount; equipment sales send just the item id.
			var error = ConfigHandler<ObjectDataHandler>.Instance.WebSellProduct(_objData.Key, _sellCount);
			if (error != ServerErrorCode.Ok)
			{
				PopupManager.ProcessErrorCode(error);
			}
			else
			{
				CloseBtnEvent();
			}
		}

	}
}

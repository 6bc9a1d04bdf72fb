/*
 * Popup for buying extra raid refreshes. The player steps a count with minus and plus, sees the
 * summed cost against the held amount of resource 2, and buys. OnInit sets the upper limit from
 * the VIP level's refresh allowance minus the refreshes already used. ReloadBuyCount recomputes
 * the total on every change. BuyBtnEvent sends the count and total to BuyRefresh and closes unless
 * diamonds run short.
 */
using UnityEngine;
using FairyGUI;

/*
 * 购买Raid次数弹窗 controller
*/

public class PurchaseRaidTimesWindow : PopupWindow<RaidUI.PurchaseRaidTimesNode>
{
    //资源加载源
    BaseUISource _uiSource;
    RaidConfig _raidConfig;
    CommonUI.ConfirmAniNode _aniNode;

    public PurchaseRaidTimesWindow(RaidConfig raidConfig) : base()
    {
        _uiSource = new BaseUISource(true, new string[] { "RaidUI" });
        AddUISource (_uiSource);

        PackageName = "RaidUI";
        ResourceName = "PurchaseRaidTimesNode";

        _raidConfig = raidConfig;
    }

    protected override void OnInit ()
    {
        base.OnInit ();

        _mainNode.minusBtn.onClick.Add (MinusBtnEvent);
        _mainNode.plusBtn.onClick.Add (PlusBtnEvent);
        _mainNode.buyBtn.onClick.Add (BuyBtnEvent);
        _aniNode = _mainNode.aniNode as CommonUI.ConfirmAniNode;

        _currentBuyCount = 1;
        VipScoreData vipData = DataHandler<VipDataHandler>.Instance.GetVipScoreData ();
        _tips = Common.LocalizedStringForKey (string.Format ("vip{0}buyraidtimestips", vipData.Level));
        // For example, a VIP level allowing 5 refreshes with 2 already used gives _maxAddCount 3.
        int refreshCount = _raidConfig.Refresh.objectValue (vipData.Level, (RaidRefreshConfig)null).Count;
        RaidData raidData = DataHandler<RaidDataHandler>.Instance.GetCacheData (_raidConfig.Id);
        _maxAddCount = refreshCount - raidData.RefreshCount;
        ReloadBuyCount ();
    }

    public override void Dispose ()
    {
        _uiSource.RemovePackage ();
        base.Dispose ();
    }

	private void ReloadBuyCount ()
	{
        // The label never shows less than 1.
        _mainNode.buyCountLabel.text = Mathf.Max (1, _currentBuyCount).ToString ();

        RaidData raidData = DataHandler<RaidDataHandler>.Instance.GetCacheData (_raidConfig.Id);
        _total = 0;
        // Each purchase is priced from the refresh config at a descending index, from count + used
        // − 1 down to used. With 2 used and 3 bought, costs at indices 4, 3 and 2 are summed.
        for (int i = 1; i <= _currentBuyCount; i++)
        {
            int index = _currentBuyCount + raidData.RefreshCount - i;
            RaidRefreshCost refreshCost = DataHandler<RaidDataHandler>.Instance.GetRefreshConfig (index);
            ObjectKeyCount costData = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(refreshCost.CostId);
            _total += costData.Count;
        }
        long cacheCount = DataHandler<ResourceDataHandler>.Instance.GetCacheData (2).ShowCount;
        // The held amount is shown in red when it is below the total.
        string color = cacheCount < _total?Common.LocalizedStringForKey("[color=#ff2a00]{0}[/color]/{1}"):"{0}/{1}";
        _mainNode.costLabel.text = string.Format(color, cacheCount, _total);
	}

	private void MinusBtnEvent ()
	{
        _currentBuyCount -= 1;
        _currentBuyCount = Mathf.Max (1, _currentBuyCount);
        ReloadBuyCount ();
	}

    private void PlusBtnEvent()
    {
        _currentBuyCount += 1;

        if (_currentBuyCount > _maxAddCount)
        {
            // The VIP tip animation plays when the player tries to go past the limit, and then the
            // count is clamped back.
            _aniNode.playAni (_tips);
        }
        _currentBuyCount = Mathf.Min (_maxAddCount, _currentBuyCount);

        ReloadBuyCount ();
    }

    private void BuyBtnEvent ()
	{
        ServerErrorCode errorCode = DataHandler<RaidDataHandler>.Instance.BuyRefresh (_raidConfig.Id, _currentBuyCount, _total);
        if (errorCode == ServerErrorCode.DOLLAR_NOT_ENOUGH)
        {
            //钻石不足处理
            long cacheCount = DataHandler<ResourceDataHandler>.Instance.GetCacheData (2).ShowCount;
            // On a diamond shortage, the shortfall (total minus held) goes to PopupManager with
            // BuyBtnEvent as the retry action, and the window stays open. Any other result code
            // closes it.
            PopupManager.ProcessErrorCodeForLackCount (errorCode, _total- cacheCount,BuyBtnEvent);
        }
        else
        {
            CloseBtnEvent ();
        }
    }

    private int _maxAddCount;
    private int _currentBuyCount;
    private long _total;
    string _tips;
}

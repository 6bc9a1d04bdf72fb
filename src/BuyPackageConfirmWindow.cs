/*
 * Confirmation popup for buying a cowboy package. It shows the package kind and its first cost,
 * both taken from config. When the buy button is clicked, it checks the purchase locally, then
 * either reports the error code or sends the web purchase. The window closes itself in both cases.
 */
using UnityEngine;
using CommonUI;
using FairyGUI;
using UIResourceHelper;

// 购买牛仔包确认界面
public class BuyPackageConfirmWindow:PopupWindow<CowboyPackUI.BuyPackageConfirmNode>
{
	private BaseUISource _uiSource;
	private int _cowboyPackageId;
	private bool _isOpenNow;
	public BuyPackageConfirmWindow(int cowboyPackageId,bool isOpenNow):base()
	{
		_uiSource = new BaseUISource(true, new string[] { "CowboyPackUI"});
		this.AddUISource (_uiSource);
		PackageName = "CowboyPackUI";
		ResourceName = "BuyPackageConfirmNode";
		_cowboyPackageId = cowboyPackageId;
		_isOpenNow = isOpenNow;
	}
	public override void Dispose ()
	{
		_uiSource.RemovePackage ();
		base.Dispose ();
	}
	protected override void OnInit ()
	{
		base.OnInit ();
		// 设置限时还是终身牛仔包
		_mainNode.status.selectedPage = (_cowboyPackageId==1)?"senior":"junior";
		// 设置价格及货币
		CowboyPackageConfig _row = DataHandler<CowboyPackageDataHandler>.Instance.GetConfigData (_cowboyPackageId);
		// Only the first cost entry of the row's RealCostId is shown: its object key gives the
		// icon and its count gives the text.
		ObjectKeyCount _cost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost (_row.RealCostId);
		_mainNode.buyBtn.costIcon.icon =  ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (_cost.Key).FullUrl;
		_mainNode.buyBtn.costCount.text =  ObjectConvert.toString(_cost.Count);
		// 设置按钮
		_mainNode.buyBtn.onClick.Add (this.BuyPackageEvent);
	}
	// 购买
	private void BuyPackageEvent ()
	{
		ServerErrorCode serverErrorCode = DataHandler<CowboyPackageDataHandler>.Instance.CheckBuy(_cowboyPackageId);
		if(serverErrorCode != ServerErrorCode.NO_ERROR)
		{
			PopupManager.ProcessErrorCode(serverErrorCode);
		}
		else
		{
			// The last argument, 1, is passed as is.
			DataHandler<CowboyPackageDataHandler>.Instance.WebBuy(_cowboyPackageId, _isOpenNow ,1);
		}
		this.CloseBtnEvent ();
	}
}

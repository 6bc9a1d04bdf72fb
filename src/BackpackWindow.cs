/*
 * Shows the backpack popup with decoration, weapon, armor and food tabs, each backed by its own
 * list whose data is fetched from a DataHandler singleton. Each reload method fills a cached data
 * collection, shows an empty tip when it holds nothing, and sets the list's numItems, which drives
 * the renderers for each visible item. _storageId is shared state: weapon and armor share one
 * virtual equipment list, so the provider and renderer read _storageId to choose the cell type and
 * data source. Sell and decoration notifications registered in OnInit trigger reloads, and Dispose
 * removes them along with the shop button handler.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using BackpackUI;

public class BackpackWindow : PopupWindow<BackpackNode>
{
	BaseUISource _uiSource;
	int _storageId;

	/// <summary>
	/// Indices for mainNode.page.selectedIndex, one per tab page.
	/// </summary>
	const int decorate = 0;
	const int weapon = 1;
	const int armor = 2;
	const int food = 3;

	IEquipmentData[] _equipmentDatas;
	List<FoodData> _foodDatas;
	List<DecorationData> _decorationDatas;
	ButtonUI.Pop5TabButton _decorationTab;
	/// <summary>
	/// A call with no argument binds to this constructor rather than the defaulted one below, so
	/// _storageId stays 0 and OnInit opens the decoration page.
	/// </summary>
	public BackpackWindow()
	{
		_uiSource = new BaseUISource(true, "BackpackUI");
		AddUISource(_uiSource);
		PackageName = "BackpackUI";
		ResourceName = "BackpackNode";
	}

	/// <summary>
	/// In OnInit, storageId 4 opens the weapon page, 5 the armor page and any other value the
	/// decoration page.
	/// </summary>
	public BackpackWindow(int storageId = 1)
	{
		_uiSource = new BaseUISource(true, "BackpackUI");
		_storageId = storageId;
		AddUISource(_uiSource);
		PackageName = "BackpackUI";
		ResourceName = "BackpackNode";
	}

	/// <summary>
	/// Unregisters every observer OnInit added before the package is removed, so no later
	/// notification reloads a disposed node.
	/// </summary>
	public override void Dispose()
	{
		NotificationCenter.Default.RemoveRegister("SellWeaponResult", this ,null );
		NotificationCenter.Default.RemoveRegister( "SellArmorResult", this, null );
		NotificationCenter.Default.RemoveRegister( "AssignDecorationResult", this, null );
		NotificationCenter.Default.RemoveRegister( "RemoveDecorationResult", this, null );
		mainNode.goButton.onClick.Remove( goDecorationShopEvent );
		_uiSource.RemovePackage ();
		base.Dispose ();
	}

	protected override void OnInit ()
	{
		base.OnInit ();
		mainNode.equipmentList.itemProvider = ListEquipmentProvider;
		mainNode.equipmentList.itemRenderer = ListEquipmentRenderer;
		mainNode.equipmentList.SetVirtual();
		mainNode.decorationList.itemRenderer = ListDecorationRenderer;
		mainNode.foodList.itemRenderer = FoodItemRenderer;
		mainNode.foodList.SetVirtual();

		// Must be assigned before DecorationReload below, which writes this tab's redPoint.
		_decorationTab = mainNode.decorationBtn as ButtonUI.Pop5TabButton;
		FoodReload ();
		DecorationReload ();

		mainNode.weaponBtn.onClick.Add(WeaponReload);
		mainNode.armorBtn.onClick.Add(ArmorReload);
		_decorationTab.onClick.Add(DecorationReload);
		if (_storageId == 4) {
			mainNode.page.selectedIndex = weapon;
			WeaponReload ();
		} else if(_storageId == 5){
			mainNode.page.selectedIndex = armor;
			ArmorReload();
		} else{
			mainNode.page.selectedIndex = decorate;
		}
		// Each result notification reloads only the tab it affects; food has no notification and
		// is loaded only once here.
		NotificationCenter.Default.Register( "SellWeaponResult", this, (NotificationMessage msg) => {
			WeaponReload();
		} );
		NotificationCenter.Default.Register( "SellArmorResult", this, (NotificationMessage msg) => {
			ArmorReload();
		} );
		NotificationCenter.Default.Register( "AssignDecorationResult", this, (NotificationMessage msg) => {
			DecorationReload();
		});
		NotificationCenter.Default.Register( "RemoveDecorationResult", this, (NotificationMessage msg) => {
			DecorationReload();
		});
		mainNode.goButton.onClick.Add(goDecorationShopEvent);
	}

	/// <summary>
	/// Runs only when the "weaponTab" system is unlocked: it selects the decoration shop on the
	/// education node and closes this window, otherwise it shows a locked-tab popup.
	/// </summary>
	void goDecorationShopEvent()
	{
		if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked ("weaponTab", null)) {
			EducationUI.EducationNode.educationNode.DecorationShopSelectedEvent ();
			CloseBtnEvent ();
		} else {
			TabLockedWindow window = new TabLockedWindow ("weaponTab");
			SingletonData<PopupManager>.Instance.ShowWindow (window);
		}
	}

    /// <summary>
    /// Scans the decoration list children in order and returns the first cell whose
    /// decorationInstance is set, or null when none has one or the list is empty.
    /// </summary>
    public DecorationCellNode getFirstDecortionCellNode()
    {
        DecorationCellNode resultCell = null;
        foreach (DecorationCellNode cell in this.mainNode.decorationList.GetChildren())
        {
            resultCell = cell;
            if (resultCell == null)
            {
                continue;
            }
            if (resultCell.decorationInstance == null)
            {
                continue;
            }
            return resultCell;
        }
        return null;
    }

	void WeaponReload()
	{
		// Set before numItems so the provider and renderer, called as the virtual list fills, pick
		// weapon cells; 4 is also passed to limitNode.
		_storageId = 4;
		_equipmentDatas = DataHandler<WeaponDataHandler>.Instance.GetInstanceDatasSort ();
		int count = _equipmentDatas.Length;
		mainNode.equipmentTips.visible = count <= 0;
		mainNode.equipmentList.numItems = count;
		mainNode.limitNode.Reload (4);
	}

	void ArmorReload()
	{
		_storageId = 5;
		_equipmentDatas = DataHandler<ArmorDataHandler>.Instance.GetInstanceDatasSort ();
		int count = _equipmentDatas.Length;
		mainNode.equipmentTips.visible = count <= 0;
		mainNode.equipmentList.numItems = count;
		mainNode.limitNode.Reload (5);
	}

	void FoodReload()
	{
		// Keeps only foods with a positive Count, so a food with Count 0 gets no cell.
		_foodDatas = DataHandler<FoodDataHandler>.Instance.GetFoodDatas((FoodData x) => {
			return x.Count > 0;
		});
		int count = _foodDatas.Count;
		mainNode.foodTips.visible = count <= 0;
		mainNode.foodList.numItems = count;
	}

	void DecorationReload()
	{
		List<object> newDecorationList = Common.ObjectFromUserDefaults ("newDecorationList") as List<object>;

		// The tab's red dot shows while the "newDecorationList" user default holds a value.
		_decorationTab.redPoint.visible = !ObjectConvert.isNull(newDecorationList);

		_decorationDatas = DataHandler<DecorationDataHandler>.Instance.GetInstanceDatasSort ();
		int count = _decorationDatas.Count;
		mainNode.decorationTipNode.visible = count <= 0;
		mainNode.decorationList.numItems = count;
	}

	public void gotoDecorationTab()
	{
		mainNode.page.selectedIndex = decorate;
		DecorationReload ();
	}

	string ListEquipmentProvider(int index)
	{
		// Any _storageId other than 4 takes the armor resource, and ListEquipmentRenderer uses the
		// same test, so each item's cast matches the resource created here.
		if (_storageId == 4) {
			return "ui://kyu0yrzcc4zcap";
		}
		return "ui://kyu0yrzcks7dav";
	}

	void ListEquipmentRenderer(int index, GObject obj)
	{
		if (_storageId == 4) {
			WeaponCellNode equipmentCell = obj as WeaponCellNode;
			equipmentCell.Reload (_equipmentDatas[index]);
		} else {
			ArmorCellNode equipmentCell = obj as ArmorCellNode;
			equipmentCell.Reload (_equipmentDatas[index]);
		}
	}

	void FoodItemRenderer(int index, GObject obj)
	{
		FoodCellNode foodCell = obj as FoodCellNode;
		foodCell.Reload (_foodDatas [index]);
	}

	void ListDecorationRenderer(int index, GObject obj)
	{
		DecorationCellNode decorateCell = obj as DecorationCellNode;
		decorateCell.Reload (_decorationDatas [index]);
	}
}

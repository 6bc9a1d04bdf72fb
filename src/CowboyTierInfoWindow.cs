/*
 * Explains foreman tiers. The requirement section is hidden at the highest tier and shown
 * otherwise. Below the highest tier, it shows the first item needed for the next tier: its name, a
 * material node with the owned amount of the first "tier" food, and a second line with the
 * required count. At the highest tier, the second line is filled with the title of food 301
 * instead.
 */
using System;
using System.Collections.Generic;
using CommonUI;
using CowboyPackUI;
using FairyGUI;

public class CowboyTierInfoWindow : PopupWindow<CowboyTierInfoNode>
{
    public const string WindowName = "CowboyTierInfoNode";

    private BaseUISource _uiSource;

    private ForemanData _foremanData;

    public CowboyTierInfoWindow(ForemanData foremanData)
    {
        _uiSource = new BaseUISource(true, "CowboyPackUI");
        AddUISource(_uiSource);
        PackageName = "CowboyPackUI";
        ResourceName = WindowName;
        _foremanData = foremanData;
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.cellNode.confirmButton.onClick.Add(CloseBtnEvent);
        _mainNode.status.selectedPage = (_foremanData.isMaxTier ? "hide" : "show");
        _mainNode.cellNode.infoLabel1.text = Common.LocalizedStringForKey("tierInfo1Desc");
        if (!_foremanData.isMaxTier)
        {
            // The requirement list is looked up from the foreman's default grade, current grade
            // and current tier.
            List<ObjectKeyCount> upgardeTierNeedObjectKeyCount = DataHandler<ForemanDataHandler>.Instance.GetUpgardeTierNeedObjectKeyCount(_foremanData.Config.DefaultGrade, _foremanData.Grade, _foremanData.Tier);
            ObjectKeyCount objectKeyCount = null;
            // An empty requirement list leaves objectKeyCount null, and the section's name,
            // material and second line are left as they are.
            if (upgardeTierNeedObjectKeyCount.Count != 0)
            {
                objectKeyCount = upgardeTierNeedObjectKeyCount[0];
            }
            // The status is always "show" here, because the page was set from the same isMaxTier
            // test above.
            if (_mainNode.status.selectedPage == "show" && objectKeyCount != null)
            {
                ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
                List<FoodData> foodDatas = DataHandler<FoodDataHandler>.Instance.GetFoodDatas((FoodData x) => x.Config.Type == "tier");
                MaterialNode materialNode = _mainNode.cellNode.materialNode as MaterialNode;
                _mainNode.cellNode.materialNameLabel.text = Common.LocalizedStringForKey(objectConfig.Desc);
                if (objectKeyCount != null)
                {
                    // The owned amount is the count of the first food whose type is "tier", or 0
                    // if there is none.
                    long count = ((foodDatas.Count != 0) ? foodDatas[0].Count : 0);
                    materialNode.reload(objectKeyCount, count);
                }
                // The second line's format receives the required count of the first item.
                _mainNode.cellNode.infoLabel2.text = string.Format(Common.LocalizedStringForKey("tierInfo2Desc"), objectKeyCount.Count);
            }
        }
        else
        {
            FoodData cacheData = DataHandler<FoodDataHandler>.Instance.GetCacheData(301);
            string arg = Common.LocalizedStringForKey(cacheData.GetObjectData.Title);
            string format = Common.LocalizedStringForKey("tierInfo2Desc");
            _mainNode.cellNode.infoLabel2.text = string.Format(format, arg);
        }
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }
}

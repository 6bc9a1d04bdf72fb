/*
 * Shows a popup that lists mileage reward claim entries. OnInit switches the list to virtual mode,
 * takes the claim list from the Manto data handler and sets the item count from it. The renderer
 * fills each recycled cell from the entry at its index. Dispose removes the UI package before the
 * base teardown.
 */
using System.Collections.Generic;
using FairyGUI;
using MantoRewardUI;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;

public class MantoRewardWindow : PopupWindow<MantoRewardMainNode>
{
    #region LifeCycle
    private BaseUISource _uiSource;
    private List<MileageRewardClaimData> _claimDatas;

    public MantoRewardWindow()
    {
        _uiSource = new BaseUISource(true, "MantoRewardUI");
        AddUISource(_uiSource);
        
        PackageName = "MantoRewardUI";
        ResourceName = "MantoRewardMainNode";
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        
        _mainNode.mainNode.list.SetVirtual();
        // The renderer is assigned before numItems is set, because setting the count is what makes
        // FairyGUI render the visible cells.
        _mainNode.mainNode.list.itemRenderer = ItemRenderEvent;
        
        
        _claimDatas = DataHandler<MantoDataHandler>.Instance.MileageRewardData.ClaimDatas;


        _mainNode.mainNode.list.numItems = _claimDatas.Count;
    }

    private void ItemRenderEvent( int index, GObject obj ) {
        MantoRewardCellNode itemNode = obj as MantoRewardCellNode;
        MileageRewardClaimData data = _claimDatas[ index ];
        
        itemNode.Reload( data );
    }

    
    
    #endregion
}

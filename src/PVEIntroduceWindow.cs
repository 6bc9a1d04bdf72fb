/*
 * Minimal PVE introduction popup: it loads the PVEUI package, shows PVEIntroduceNode and adds no
 * behavior beyond the base popup.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;

/*
 * pve介绍界面controller
*/

public class PVEIntroduceWindow : PopupWindow<PVEUI.PVEIntroduceNode>
{
    //资源加载源
    BaseUISource _uiSource;

    public PVEIntroduceWindow():base()
    {
        _uiSource = new BaseUISource(true, new string[]{"PVEUI"});
        AddUISource(_uiSource);

        PackageName = "PVEUI";
        ResourceName = "PVEIntroduceNode";
    }

    protected override void OnInit ()
    {
        base.OnInit ();
    }

    public override void Dispose ()
    {
        // The package is released before base disposal, matching the source added in the
        // constructor.
        _uiSource.RemovePackage ();

        base.Dispose ();
    }
}

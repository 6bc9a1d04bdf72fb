/*
 * Shows the ads-loading node without a show animation, closes and disposes it immediately on hide,
 * and sets CanAppQuit and ProhibitAppQuit to false while it is up.
 */
using UnityEngine;

public class MantoAdsLoadingWindow : PopupWindow<EducationUI.MantoAdsLoadingNode>
{
	public MantoAdsLoadingWindow ()
	{
		PackageName = "EducationUI";
		ResourceName = "MantoAdsLoadingNode";
	}

    #region override
    protected override void OnInit()
    {
        base.OnInit();

		CanAppQuit = false;
		ProhibitAppQuit = false;
    }

	protected override void DoShowAnimation()
	{
		OnShown ();
	}

	protected override void DoHideAnimation()
	{
		CloseAndDispose ();
	}
    #endregion
}

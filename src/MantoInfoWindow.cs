/*
 * Shows one layer's production details in a single-row list. The constructor looks up the foreman
 * assigned to the layer's id. The row renderer reads the layer's ore line config, scales its
 * output count by that foreman's ore speed rate when one exists, and formats the rate and, for
 * ore, the limit.
 */
using System;
using FairyGUI;
using EducationUI;
using DG.Tweening;
using FairyGUITween;

public class MantoInfoWindow : PopupWindow<MantoInfoUI.MantoInfoNode>
{
	/// <summary> BaseUISource对象 </summary>
	private BaseUISource _uiSource;

	private MantoData _mantoData;
	private ForemanData _foremanData;

	public MantoInfoWindow (MantoData mantoData)
	{
		_uiSource = new BaseUISource(true, "MantoInfoUI");
		AddUISource(_uiSource);

		PackageName = "MantoInfoUI";
		ResourceName = "MantoInfoNode";

		_mantoData = mantoData;
		_foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId (_mantoData.id);
	}

	#region Override
	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();
	}

	protected override void OnInit()
	{
		base.OnInit ();

		_mainNode.productList.itemRenderer = ListItemRenderer;
		// Only one row exists, so ListItemRenderer ignores its index.
		_mainNode.productList.numItems = 1;

		// The layer id fills the placeholder in the localized layer title.
		_mainNode.bgNode.text = string.Format(Common.LocalizedStringForKey ("{0}ST LAYER"), _mantoData.id);
	}

	private void ListItemRenderer (int index, GObject obj)
	{
		MantoInfoUI.ProductCellNode item = obj as MantoInfoUI.ProductCellNode;

		var productLine = DataHandler<ProductLineDataHandler>.Instance.GetConfigData (_mantoData.oreLine);

		ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (productLine.ObjectKey);
		item.icon.icon = objectConfig.FullUrl;

		int time = productLine.Time;
		float count = productLine.ObjectCount;
		if (!ObjectConvert.isNull (_foremanData)) {
			count *= _foremanData.OreSpeedRate;
		}
		// Under 60 s shows seconds; otherwise minutes with at most one decimal, e.g. 90 gives "1.5
		// m" and 120 gives "2 m"; a count of 3 at rate 1.5 shows "4.5".
		if (time < 60) {
			item.countLabel.text = string.Format ("{0}/{1} s", count, time);
		} else {
			item.countLabel.text = string.Format ("{0}/{1:0.#} m", count, time / 60.0f);
		}

		// Only ore products switch to the page showing the layer's ore limit; other types keep the
		// current page.
		if (objectConfig.Type == "ore") {
			item.status.selectedPage = "ore";
			item.limitCount.text = ObjectConvert.toString (_mantoData.config.OreLimit);
		}
	}
	#endregion
}

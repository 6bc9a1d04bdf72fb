/*
 * Lets the player use a speed-up prop. It shows one row per star grade with that grade's count and
 * rate, plus a link to a how-to FAQ. OnInit loads the config and the grade-count dictionary before
 * setting numItems, because setting numItems triggers ItemRender, which reads both.
 */
using System.Collections.Generic;
using CommonUI;
using FairyGUI;
using SpeedUpPropsUseUI;
using UnityEngine;

public class SpeedUpPropsUseWindow : PopupWindow<UseSpeedUpPropMainNode>
{
	private BaseUISource _uiSource;

	private SpeedUpPropsConfig _speedConfig;

	private Dictionary<string, int> _listDic = new Dictionary<string, int>();

	public SpeedUpPropsUseWindow()
	{
		_uiSource = new BaseUISource(true, "SpeedUpPropsUseUI");
		AddUISource(_uiSource);
		base.PackageName = "SpeedUpPropsUseUI";
		base.ResourceName = "UseSpeedUpPropMainNode";
	}

	protected override void OnInit()
	{
		base.OnInit();
		_mainNode.mainNode.list.itemRenderer = ItemRender;
		_mainNode.mainNode.getMoreBtn.onClick.Add(GotoMoreEvent);
		_mainNode.mainNode.usePropBtn.onClick.Add(UsePropEvent);
		_mainNode.mainNode.hadFaq.selectedPage = "YES";
		_speedConfig = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheConfig(6);
		_listDic = DataHandler<SpeedUpPropsDataHandler>.Instance.GetMantoForemanGradeCountList();
		_mainNode.mainNode.list.numItems = _listDic.Count;
	}

	/// <summary>
	/// Rows are keyed by position in StarKeyList, so that list needs at least as many entries as
	/// the dictionary; the last row gets a flag.
	/// </summary>
	private void ItemRender(int index, GObject obj)
	{
		SpeedStarNode speedStarNode = obj as SpeedStarNode;
		string starKey = SpeedUpPropsDataHandler.StarKeyList[index];
		int count = DictionaryConvert.intValue(_listDic, starKey);
		int showRate = _speedConfig.GetShowRate(ObjectConvert.toInt(starKey));
		speedStarNode.Reload(count, showRate, starKey, index == _listDic.Count - 1);
	}

	/// <summary>
	/// Opens the FAQ window, then the how-to window for the superclass with id 5 on top of it, and
	/// then closes this window. If no superclass has that id, Find returns null.
	/// </summary>
	private void GotoMoreEvent()
	{
		FAQWindow window = new FAQWindow();
		SingletonData<PopupManager>.Instance.ShowWindow(window);
		List<SuperclassConfig> superclassList = ConfigHandler<FAQDataHandler>.Instance.SuperclassList;
		SuperclassConfig config = superclassList.Find((SuperclassConfig x) => x.Id == 5);
		FAQHowToWindow howToWindow = new FAQHowToWindow(config);
		SingletonData<PopupManager>.Instance.ShowWindow(howToWindow);
		CloseBtnEvent();
	}

	/// <summary>
	/// Closes only when the server call reports no error; otherwise the error is shown and the
	/// window stays open.
	/// </summary>
	private void UsePropEvent()
	{
		ServerErrorCode errorCode = DataHandler<SpeedUpPropsDataHandler>.Instance.WebUse(_speedConfig.Id);
		if ((int)errorCode != 0)
		{
			PopupManager.ProcessErrorCode(errorCode);
		}
		else
		{
			CloseBtnEvent();
		}
	}
}

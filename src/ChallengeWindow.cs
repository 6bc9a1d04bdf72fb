/*
 * Lists challenges in a virtual list. The list is sorted once on init over a copied config list,
 * and cells are rendered on demand by index into that sorted list.
 */
using UnityEngine;
using System.Collections.Generic;
using CommonUI;
using FairyGUI;
using UIResourceHelper;

public class ChallengeWindow : PopupWindow<ChallengeUI.ChallengeNode>
{
	private BaseUISource _uiSource;
	public ConfirmAniNode tipsAniNode;

	List<ChallengeConfig> _challengeList;


	public ChallengeWindow():base()
	{
		_uiSource = new BaseUISource(true, new string[] { "ChallengeUI"});
		this.AddUISource (_uiSource);
		PackageName = "ChallengeUI";
		ResourceName = "ChallengeNode";
	}

	public override void Dispose ()
	{
		_uiSource.RemovePackage ();
		base.Dispose ();
	}

	protected override void OnInit ()
	{
		base.OnInit ();

		_mainNode.list.SetVirtual ();
		_mainNode.list.itemRenderer = ListItemRenderer;

		// 列表排序
		_challengeList = ListConvert.copy<ChallengeConfig> (DataHandler<ChallengeDataHandler>.Instance.getConfigDataList());
		_challengeList.Sort (delegate (ChallengeConfig x, ChallengeConfig y) 
			{
				// Negated so that claimable entries (true) come first. Ties put entries that are
				// not all complete and claimed (false) before finished ones, then sort by
				// ascending Order.
				int _result = -x.canClaim(true).CompareTo (y.canClaim(true));
				if (_result == 0) 
				{
					_result = x.allCompleteAndClaim().CompareTo (y.allCompleteAndClaim());
					if (_result == 0) 
					{
						_result = x.Order.CompareTo (y.Order);
					}
				}
				return _result;
			}
		);
		
		// 这里不需要点击事件
		_mainNode.list.numItems = _challengeList.Count;
	}

	void ListItemRenderer(int index,GObject obj)
	{
		ChallengeUI.ChallengeCellNode _cell = obj as ChallengeUI.ChallengeCellNode;
		_cell.reload (_challengeList [index]);
	}
}

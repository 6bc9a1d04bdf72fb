/*
 * Lists every league segment in one list whose first row is a rules row and whose other rows each
 * show one LeagueConfig from getFullView.
 */
using UnityEngine;
using System.Collections.Generic;

using FairyGUI;

using GameHTTP;
using GameLib.NotificationCenter;
using DG.Tweening;
using Spine.Unity;

using LeagueUI;

public class LeagueAllSegmentsWindow : PopupWindow<LeagueAllSegmentsNode> {
    private BaseUISource _uiSource;
    private List<LeagueConfig> _leagueList;

    public LeagueAllSegmentsWindow() {
        _uiSource = new BaseUISource(true, new string[] { "LeagueUI" });
        AddUISource(_uiSource);

        PackageName = "LeagueUI";
        ResourceName = "LeagueAllSegmentsNode";
    }

    protected override void OnInit() {
        base.OnInit();
        _leagueList = ConfigHandler<LeagueDataHandler>.Instance.getFullView();

        _mainNode.list.itemRenderer = SegmentsItemRenderer;
        // One extra item is added for the rules row, so 5 leagues give 6 rows.
        _mainNode.list.numItems = _leagueList.Count + 1;
	}

    public override void Dispose() {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void SegmentsItemRenderer(int index, GObject obj) {
        LeagueSegmentInfoCellNode node = obj as LeagueSegmentInfoCellNode;
        node.status.selectedPage = (index == 0)? "rules" : "segment";
        if (index == 0) {
            node.reload(null);
		}
		else {
            // The index is shifted by one because row 0 is the rules row; row 1 shows
            // _leagueList[0].
            node.reload(_leagueList[index - 1]);
		}
	}
}

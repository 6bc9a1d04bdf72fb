/*
 * Shows the list of raid chapters taken from the raid data handler's chapter config list,
 * reloading each cell with its config by index, and lets callers look up the created cell for a
 * raid id.
 */
using UnityEngine;

using FairyGUI;
using FairyGUIUtil;
using RaidUI;
using CommonUI;
using BattleOverUI;

public class RaidWindow : PopupWindow<RaidNode>
{
    private BaseUISource _uiSource;
    public System.Collections.Generic.List<RaidConfig> _chapterList;

    public RaidWindow()
    {
        this._uiSource = new BaseUISource(true, "RaidUI");
        this.AddUISource(this._uiSource);
        PackageName = "RaidUI";
        ResourceName = "RaidNode";
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.chapterList.itemRenderer = ListItemRenderer;
        // The renderer indexes this public list, so the item count is set from it right after.
        _chapterList = DataHandler<RaidDataHandler>.Instance.ChapterConfigList;
        _mainNode.chapterList.numItems = _chapterList.Count;
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void ListItemRenderer(int index, GObject obj)
    {
        RaidChapterCellNode chapterCell = obj as RaidChapterCellNode;
        chapterCell.Reload(_chapterList[index]);
    }

    /// <summary>
    /// Scans only the list's current children and returns null when no cell's config has the given
    /// id.
    /// </summary>
    public RaidChapterCellNode GetCellNode(int raidId)
    {
        foreach (GObject gObject in _mainNode.chapterList.GetChildren())
        {
            RaidChapterCellNode cellNode = gObject as RaidChapterCellNode;
            if (ObjectConvert.isNull(cellNode) == false && cellNode.raidConfig.Id == raidId)
            {
                return cellNode;
            }
        }
        return null;
    }
}

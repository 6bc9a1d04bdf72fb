/*
 * Fills one virtual list with either the hero roster or the battle-mode entries, depending on Tab,
 * and can tween its scroll so a chosen row lands 60% down the screen. ReloadList stores the data
 * array for the current tab and sets the row count. The item provider then picks a package
 * resource for each row, and the renderer fills it, both reading Tab and the stored arrays. Six
 * notifications registered in Awake re-run ReloadList, and Dispose removes them again. The lookup
 * helpers search only rows the virtual list has currently built, so a row out of view gives null.
 */
using System;
using FairyGUI;
using UnityEngine;
using FairyGUI.Utils;
using DG.Tweening;
namespace EducationUI
{
    public class BattlePrepareNode : GComponent
    {
        /// <summary>
        /// Power-sorted foremen for the hero tab; list row i from 1 to Length shows element i-1.
        /// </summary>
        private ForemanData[] _foremanDatas;
        /// <summary>
        /// Mode entries for the non-hero tab, stored by ReloadList.
        /// </summary>
        private System.Collections.Generic.List<BattleModeType> _battlePrepareTypes;
        private BattlePrepareNodeTab _tab;

        public BattlePrepareNodeTab Tab
        {
            set
            {
                // An unchanged tab returns early, so no rebuild happens.
                if (_tab == value)
                {
                    return;
                }
                _tab = value;
                ReloadList();
            }
            get { return _tab; }
        }

        public GList list;
        public GGraph forCode;
        public const string URL = "ui://i5c3g3lse7qs6e";

        private void InitList()
        {
            // 设置item的绑定函数
            list.itemProvider = ListItemProvider;
            // Set before the first ReloadList so the rows it builds use these callbacks.
            list.itemRenderer = ListItemRenderer;
            // //设置为虚拟列表
            list.SetVirtual();

            ReloadList();
        }

        public BattleRankCellNode getBattleRankCellNode(BattleModeType type)
        {
            BattleRankCellNode curNode = null;
            // Only built children are scanned, and the first row with a matching mode wins.
            foreach (var obj in list.GetChildren())
            {
                BattleRankCellNode tempNode = obj as BattleRankCellNode;
                if (tempNode == null)
                {
                    continue;
                }
                if (type == tempNode.battlePrepareType)
                {
                    curNode = tempNode;
                    break;
                }
            }

            return curNode;
        }

        public void ReloadList()
        {
            // Each branch stores its array before setting numItems, so the provider and renderer
            // read the new data.
            if (Tab == BattlePrepareNodeTab.HeroTab)
            {
                _foremanDatas = DataHandler<ForemanDataHandler>.Instance.GetPowerSortForemans();
                list.lineGap = 0;
                // Header plus heroes plus footer: 5 foremen give 7 rows, with index 0 the header,
                // 1 to 5 the heroes and 6 the footer.
                list.numItems = _foremanDatas.Length + 2;
                return;
            }
            _battlePrepareTypes = DataHandler<BattlePrepareDataHandler>.Instance.BattlePrepareTypeList;
            list.lineGap = 14;
            // Modes plus a footer: 3 modes give 4 rows, with index 3 the footer; mode rows get a
            // 14-pixel gap while hero rows are packed with none.
            list.numItems = _battlePrepareTypes.Count + 1;
        }

        private string ListItemProvider(int index)
        {
            if (Tab == BattlePrepareNodeTab.HeroTab)
            {
                if (index == 0)
                {
                    return UIPackage.NormalizeURL("ui://EducationUI/BattlePrepareListExtraNode");
                }
                // The last hero-tab index is the footer, one past the final hero.
                if (index == _foremanDatas.Length + 1)
                {
                    return UIPackage.NormalizeURL("ui://EducationUI/BottomExtraNode");
                }
                return UIPackage.NormalizeURL("ui://EducationUI/BattlePrepareHeroCellNode");
            }
            else
            {
                if (index < _battlePrepareTypes.Count)
                {
                    BattleModeType mode = _battlePrepareTypes[index];
                    // RankingMatch entries use the extra-node resource instead of a rank cell.
                    if (mode == BattleModeType.RankingMatch)
                    {
                        return UIPackage.NormalizeURL("ui://EducationUI/BattlePrepareListExtraNode");
                    }
                    return UIPackage.NormalizeURL("ui://EducationUI/BattleRankCellNode");
                }
                return UIPackage.NormalizeURL("ui://EducationUI/BottomExtraNode");
            }
        }

        private void ListItemRenderer(int index, GObject obj)
        {
            if (Tab == BattlePrepareNodeTab.HeroTab)
            {
                if (index == 0)
                {
                    BattlePrepareListExtraNode node = obj as BattlePrepareListExtraNode;
                    node.status.selectedPage = "hero";
                }
                else if (index == _foremanDatas.Length + 1)
                {
                    obj.height = obj.sourceHeight;
                }
                else
                {
                    BattlePrepareHeroCellNode node = obj as BattlePrepareHeroCellNode;
                    // Every hero row is forced to the "selected" page with its team badge set to
                    // "no" before its data is loaded.
                    node.status.selectedPage = "selected";
                    node.heroIconNode.teamStatic.selectedPage = "no";
                    // Minus one skips the header row.
                    node.ReloadData(_foremanDatas[index - 1]);
                }
            }
            else
            {
                if (index < _battlePrepareTypes.Count)
                {
                    // Row 0 of the mode list is rendered as the extra node on its "battleEntrance"
                    // page without reading its mode; the footer row, where index equals Count,
                    // gets no rendering.
                    if (index == 0)
                    {
                        BattlePrepareListExtraNode node = obj as BattlePrepareListExtraNode;
                        node.status.selectedPage = "battleEntrance";
                        return;
                    }
                    BattleRankCellNode rankNode = obj as BattleRankCellNode;
                    rankNode.battlePrepareType = _battlePrepareTypes[index];
                }
            }
        }

        /// <summary>
        /// Tweens the list over 1 second so that the bottom edge of the chosen row sits at 60% of
        /// the screen height. If the row is not currently built, targetNode is null: nothing is
        /// scrolled and the callback runs at once.
        /// </summary>
        public void ScrollToCentre(BattleModeType type, TweenCallback callback = null)
        {
            BattleRankCellNode targetNode = getBattleRankCellNode(type);
            if (targetNode == null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            Vector2 worldPoint = new Vector2(0, GRoot.inst.height * 0.6f);
            Vector2 worldPoint2 = GRoot.inst.TransformPoint(worldPoint, list);
            Vector2 worldPoint3 = targetNode.TransformPoint(new Vector2(0, targetNode.height), list);
            // Both points are in list coordinates: a target at 600 and a row bottom at 900 give
            // offset.y -300, so toValue is posY + 300 and the list scrolls down by 300.
            Vector2 offset = worldPoint2 - worldPoint3;
            float startPosY = list.scrollPane.posY;
            float toValue = startPosY - offset.y;
            // The tween drives the pane through SetPosY without its own animation, and SetTarget
            // ties the tween to this node for DOTween's target-based lookups.
            Tween tween = DOTween.To(() => list.scrollPane.posY, x => { list.scrollPane.SetPosY(x, false); }, toValue, 1).SetTarget(this);
            if (callback != null)
            {
                tween.OnComplete(callback);
            }
        }

        /// <summary>
        /// Returns the first built hero row whose foreman has both a weapon and an armor id that
        /// are non-zero; it returns null on the other tab or when no such row is built.
        /// </summary>
        public BattlePrepareHeroCellNode getHeroCellNode()
        {
            if (Tab == BattlePrepareNodeTab.HeroTab)
            {
                BattlePrepareHeroCellNode curNode = null;
                foreach (var obj in list.GetChildren())
                {
                    BattlePrepareHeroCellNode tempNode = obj as BattlePrepareHeroCellNode;
                    if (tempNode == null)
                    {
                        continue;
                    }
                    if (tempNode.ForemanData.WeaponInstanceId != 0 && tempNode.ForemanData.ArmorInstanceId != 0)
                    {
                        curNode = tempNode;
                        break;
                    }
                }

                return curNode;
            }

            return null;
        }

        /// <summary>
        /// Uses the same 60%-of-screen math as ScrollToCentre but on a given row; node is used
        /// without a null check, so callers pass a built row such as one from getHeroCellNode.
        /// </summary>
        public void ScrollToHeroCellNode(BattlePrepareHeroCellNode node, TweenCallback callback = null)
        {
            Vector2 worldPoint = new Vector2(0, GRoot.inst.height * 0.6f);
            Vector2 worldPoint2 = GRoot.inst.TransformPoint(worldPoint, list);
            Vector2 worldPoint3 = node.TransformPoint(new Vector2(0, node.height), list);
            Vector2 offset = worldPoint2 - worldPoint3;
            float startPosY = list.scrollPane.posY;
            float toValue = startPosY - offset.y;
            Tween tween = DOTween.To(() => list.scrollPane.posY, x => { list.scrollPane.SetPosY(x, false); }, toValue, 1).SetTarget(this);
            if (callback != null) {
                tween.OnComplete(callback);
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            InitList();

            // Each of the six events simply rebuilds the list from the current data.
            GameLib.NotificationCenter.NotificationCenter.Default.Register("ForemanDataReloadList", this,
                msg =>
                {
                    ReloadList();
                });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("ReloadFormanListNotification", this,
                msg =>
                {
                    ReloadList();
                });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("ArmorUpgradeLevelResultNotification", this,
                msg =>
                {
                    ReloadList();
                });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("WeaponUpgradeLevelResultNotification", this,
                msg =>
                {
                    ReloadList();
                });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("ArmorUpgradeStarResultNotification", this,
                msg =>
                {
                    ReloadList();
                });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("WeaponUpgradeStarResultNotification", this,
                msg =>
                {
                    ReloadList();
                });
        }

        private void OnDestroy()
        {
            // Removes the registrations by name and owner; Dispose runs this before the base
            // dispose, so no event reaches a disposed list.
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ForemanDataReloadList", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ReloadFormanListNotification", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ArmorUpgradeLevelResultNotification", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("WeaponUpgradeLevelResultNotification", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ArmorUpgradeStarResultNotification", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("WeaponUpgradeStarResultNotification", this, null);
        }

        public static BattlePrepareNode CreateInstance()
        {
            return (BattlePrepareNode)UIPackage.CreateObject("EducationUI", "BattlePrepareNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Bound by child position, so the package order must keep the list first and the graph
            // second.
            list = (GList)GetChildAt(0);
            forCode = (GGraph)GetChildAt(1);
        }
    }
}

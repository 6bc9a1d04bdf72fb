/*
 * Horizontal stage picker for one chapter. reload fills the list with the chapter's stages plus
 * two hidden padding rows at each end, then scrolls to the position currentStagePos chooses. While
 * scrolling, cells near the centre grow and the centred one is recorded; at scroll end that cell
 * is selected and showBattleNotification and guide notifications are posted. It scrolls on
 * moveStageNotification and reloads on hideAdventureMapNotification, unregistering both in
 * Dispose. One stage step is 295 units of scroll position.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;

namespace PVEUI
{
	public class PVEStageNode:GComponent
	{
		/// <summary>
		/// Stage count plus 4 padding rows.
		/// </summary>
		private int _length;
		/// <summary>
		/// Child index of the last centred cell that has stage data; scrollEndEvent reads it.
		/// </summary>
		private int _childIndex;
		private List<PveStageListData> _stageDataList;

		private PVEStageCellNode _stageCellNode;
		/// <summary>
		/// True when the last centring pass happened at either end of the scroll range;
		/// showStagenfo then uses _stageCellNode.
		/// </summary>
		private bool _isBoundary;
		public GImage bg;
		public GList list;
		public GGraph posGraph;
		public const string URL = "ui://m8hjm7w9hhzal";

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			awake ();
		}

		public override void Dispose()
		{
			NotificationCenter.Default.RemoveRegister ("moveStageNotification", this);
			NotificationCenter.Default.RemoveRegister ("hideAdventureMapNotification", this);

			base.Dispose ();
		}
	
		void awake()
		{
			list.itemRenderer = this.stageItems;
			list.scrollPane.onScroll.Add (doEffect);
			list.scrollPane.onScrollEnd.Add (scrollEndEvent);
			list.scrollPane.bouncebackEffect = false;

			base.onTouchEnd.Add (showStagenfo);

			NotificationCenter.Default.Register ("hideAdventureMapNotification", this, (msg) => {
				reload();
			});

			// UserInfo is the row index minus 2, so stage n (counted from 0) scrolls to n * 295.
			NotificationCenter.Default.Register ("moveStageNotification", this, (msg) => {
				int index = ObjectConvert.toInt(msg.UserInfo,0);
				list.scrollPane.SetPosX(index*295,true);
			});
			
			reload ();
		}

		/// <summary>
		/// While a map unlock is pending, a non-zero stored last chapter id replaces the current
		/// chapter, so that chapter's stages are shown instead.
		/// </summary>
		private void reload()
		{
			PveDataHandler handler = DataHandler<PveDataHandler>.Instance;
			int chapterId = handler.PveUserData.ChapterId;
			if (PVEUI.AdventureCommon.newMapUnlock ()) {
				int lastChapterId = Common.IntegerFromUserDefaults (PVEUI.AdventureCommon.LastChapterIdKey);
				if (lastChapterId != 0) {
					chapterId = lastChapterId;
				}
			}

			_stageDataList = DataHandler<PveDataHandler>.Instance.getChapterStageList(chapterId);	
			_length = _stageDataList.Count + 4;
			// Setting 0 first removes all existing children before the new count is rendered.
			list.numItems = 0;
			list.numItems = _length;

			currentStagePos ();
		}

		/// <summary>
		/// Rows 0–1 and the last two rows are hidden padding. Example: 5 stages give _length 9, and
		/// rows 2–6 show stages 0–4.
		/// </summary>
		private void stageItems(int index, object obj)
		{
			PVEStageCellNode node = obj as PVEStageCellNode;
			if (index < 2 || index > _length - 3) {
				node.visible = false;
			} else {
				node.index = index;
				node.reload (_stageDataList [index - 2]);
			}
		}

		/// <summary>
		/// Cells within one cell width of the viewport centre scale up to 1.24; for example, a
		/// distance of half a width gives 1.12. Farther cells go back to scale 1 and the "none"
		/// page. Each near cell with stage data posts hideBattleNotification and becomes
		/// _childIndex, so the last such child wins.
		/// </summary>
		private void doEffect()
		{
			float mid = list.scrollPane.posX + list.viewWidth / 2;
			for (int ii = list.numChildren, i = 0; i < ii; ++i)
			{
				GObject obj = list.GetChildAt(i);
				PVEStageCellNode node = obj as PVEStageCellNode;

				float dist = Mathf.Abs(mid - obj.x - obj.width / 2);
				if (dist > obj.width) {
					obj.SetScale (1, 1);
					node.status.selectedPage = "none";
				} else {
					float ss = 1 + (1 - dist / obj.width) * 0.24f;
					obj.SetScale (ss, ss);

					float percx = list.scrollPane.percX;
					if (percx == 0 || percx == 1) {
						_isBoundary = true;
						_stageCellNode = node;
					} else {
						_isBoundary = false;
					}

					if (node.stageData != null) {
						NotificationCenter.Default.Post ("hideBattleNotification", null, node.stageData);
						_childIndex = i;
					}
				}
			}
		}

		/// <summary>
		/// Uses the _childIndex set by an earlier doEffect pass; before any pass it is 0, which is
		/// a padding row.
		/// </summary>
		private void scrollEndEvent()
		{
			PVEStageCellNode node = list.GetChildAt (_childIndex) as PVEStageCellNode;
			node.status.selectedPage = "selected";
			NotificationCenter.Default.Post ("showBattleNotification", null, node.stageData);

			NotificationCenter.Default.Post ("GuidePveMapNotification");

			NotificationCenter.Default.Post ("GuideStepTouchPveLastStageCowboyNotification");
		}

		/// <summary>
		/// While an unlock is pending, the chapter comes from LastChapterIdKey, or else the current
		/// chapter minus one (it stays 0 for chapter 1). The stage comes from LastStageIdKey, or
		/// else that chapter's last stage, and the scroll goes to getStageIndex * 295. Otherwise,
		/// stage index 1 selects the first cell at offset 0; after a clearance the offset is index
		/// - 2 and the unlock animation plays; in any other case it is index - 1. Example: index 4
		/// without a clearance gives 3 * 295 = 885.
		/// </summary>
		private void currentStagePos()
		{
			PveDataHandler handler = DataHandler<PveDataHandler>.Instance;
			int currentStageIndex = handler.getCurrentStageIndex();

			if (PVEUI.AdventureCommon.newMapUnlock ()) {
				int chapterId = Common.IntegerFromUserDefaults (PVEUI.AdventureCommon.LastChapterIdKey);
				if (chapterId == 0) {
					PveConfig config = handler.getCurrentChapterData ();
					int index = config.ChapterId - 1;
					if (index != 0) {
						chapterId = index;
					}
				}

				int stageId = Common.IntegerFromUserDefaults (PVEUI.AdventureCommon.LastStageIdKey);
				if (stageId == 0 && chapterId != 0) {
					List<PveStageListData> stageDataList = handler.getChapterStageList (chapterId);
					stageId = stageDataList [stageDataList.Count - 1].StageId;
				}

				int stageIndex = handler.getStageIndex (stageId, chapterId);
				list.scrollPane.SetPosX (stageIndex * 295, true);
				return;
			}

			int currentIndex = 0;
			if (currentStageIndex == 1) {
				setFristCellNode ();
			} else if (handler.IsClearance) {
				currentIndex = currentStageIndex - 2;
				stageUnlock ();
			} else {
				currentIndex = currentStageIndex - 1;
			}
			list.scrollPane.SetPosX(currentIndex * 295, true);
		}

		/// <summary>
		/// Gives child getCurrentStageIndex() + 1 the Play status; its later Over transition clears
		/// IsClearance.
		/// </summary>
		private void stageUnlock()
		{
			PveDataHandler handler = DataHandler<PveDataHandler>.Instance;
			if (handler.IsClearance) {
				PVEStageCellNode node = list.GetChildAt (handler.getCurrentStageIndex () + 1) as PVEStageCellNode;
				node.aniStatus = CheckPionAniStatus.Play;

				int currentIndex = handler.getCurrentStageIndex ();
				if (currentIndex == 1) {
					setFristCellNode ();
				}
			}
		}

		/// <summary>
		/// Runs on touch end and acts only when the last centring pass ended at a scroll boundary.
		/// </summary>
		private void showStagenfo()
		{
			if (!_isBoundary) {
				return;
			}

			_stageCellNode.status.selectedPage = "selected";
			NotificationCenter.Default.Post ("showBattleNotification", null, _stageCellNode.stageData);
		}

		/// <summary>
		/// Child 2 is the first real stage after the padding. Its 1.23 scale is close to what
		/// doEffect gives a centred cell.
		/// </summary>
		private void setFristCellNode()
		{
			PVEStageCellNode node = list.GetChildAt (2) as PVEStageCellNode;
			node.status.selectedPage = "selected";
			node.SetScale (1.23f, 1.23f);
		}

		/// <summary>
		/// Scrolls to the current chapter's last stage, count - 1 steps of 295.
		/// </summary>
		public void moveLastStage()
		{
			int index = DataHandler<PveDataHandler>.Instance.getCurrentChapterStageCount()-1;
			list.scrollPane.SetPosX(index*295,true);
		}

		public new static PVEStageNode CreateInstance()
		{
			return (PVEStageNode)UIPackage.CreateObject("PVEUI","PVEStageNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)base.GetChildAt(0);
			list = (GList)base.GetChildAt(3);
			posGraph = (GGraph)base.GetChildAt(4);
		}
	}
}

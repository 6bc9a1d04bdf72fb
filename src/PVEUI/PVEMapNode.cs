/*
 * Scrollable chapter map whose list shows every chapter from getChapterList plus one extra
 * coming-soon cell. playMapUnlockEvent checks newMapUnlock, then scrolls to the current chapter
 * and plays that cell's unlock effect. When the effect's duration has passed, it posts
 * GuidePveEnterMapNotification and makes the cell touchable again.
 */
using System;
using FairyGUI;
using GameLib.NotificationCenter;

namespace PVEUI
{
	public class PVEMapNode:GComponent
	{
		public GLabel titleBg;
		public GButton closeButton;
		public GGroup topGroup;
		public GList list;

		private System.Collections.Generic.List<PveConfig> _chapterList;

		public const string URL = "ui://m8hjm7w9knm9u";

		/// <summary>
		/// Scroll offset for chapter 2; _height is added once for each chapter beyond 2.
		/// </summary>
		private float _distance = 950;
		private float _height = 1500;

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			awake ();
		}

		public float aniTime;
		
		void awake()
		{
			_chapterList = DataHandler<PveDataHandler>.Instance.getChapterList ();

			list.itemRenderer = this.mapItemRenderer;
			// The extra row is the placeholder, rendered with null data.
			list.numItems = _chapterList.Count + 1;
		}

		void mapItemRenderer(int index, object obj)
		{
			PVEMapCellNode node = obj as PVEMapCellNode;

			if (index >= _chapterList.Count) {
				node.reload (null);
			} else {
				// node instance reload
				PveConfig pveConfig = ListConvert.objectValue<PveConfig> (_chapterList, index);
				node.reload (pveConfig);
			}

		}

		/// <summary>
		/// Returns 0 when no unlock is pending; chapter 1 never gets past this check. Offset
		/// example: chapter 4 gives 950 + (4 - 2) * 1500 = 3950.
		/// </summary>
		public float playMapUnlockEvent()
		{
			if (!PVEUI.AdventureCommon.newMapUnlock ()) {
				return 0f;
			}

			int chapterId = DataHandler<PveDataHandler>.Instance.PveUserData.ChapterId;
			if (chapterId != 2) {
				_distance = _distance + (chapterId - 2) * _height;
			}

			list.scrollPane.SetPosY (_distance, false);
			// Row chapterId - 1 is the current chapter's cell. Touch stays off until the delayed
			// callback runs.
			PVEMapCellNode cellNode = list.GetChildAt (chapterId - 1) as PVEMapCellNode;
			cellNode.touchable = false;
			aniTime = cellNode.playUnlockEffect ();

			FairyGUIAction.runDelayAction (this, aniTime, () => {
				NotificationCenter.Default.Post ("GuidePveEnterMapNotification");
				cellNode.touchable = true;
			});
			return aniTime;
		}

		public new static PVEMapNode CreateInstance()
		{
			return (PVEMapNode)UIPackage.CreateObject("PVEUI","PVEMapNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			titleBg = (GLabel)base.GetChildAt(1);
			closeButton = (GButton)base.GetChildAt(2);
			topGroup = (GGroup)base.GetChildAt(3);
			list = (GList)base.GetChildAt(4);
		}
	}
}

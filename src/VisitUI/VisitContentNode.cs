/*
 * Body of the visit page. Assigning visitData passes it to the player header and fills the manto
 * list with one VisitMantoCellNode per entry. The list is then resized to fit every entry.
 */
using UIWidgets;
using FairyGUI;
using EducationUI;
using CommonUI;
using ConfigData;
using GameLib.NotificationCenter;
using System.Collections.Generic;

namespace VisitUI
{
	public class VisitContentNode : GComponent
	{
		VisitData _visitData;
		List<MantoVisitData> _mantoVisitDatas;
		public VisitData visitData { 
			get {
				return _visitData;
			}
			set{
				_visitData = value;
				Reload ();
			}
		}

		public const string URL = "ui://a7hat09kmo5g23";

		public GList mantoList;
		public PlayerInfoCellNode playerInfoNode;
		public override void ConstructFromResource() {
			base.ConstructFromResource();
			Awake ();
		}
		public override void Dispose ()
		{
			OnDestroy ();
			base.Dispose ();
		}

		void Awake ()
		{
			mantoList.itemRenderer = ListItemRenderer;
		}

		void OnDestroy ()
		{
			
		}

		void Reload ()
		{
			// The header is updated first. The list data is stored before numItems is set, because
			// setting numItems makes the list call ListItemRenderer, which reads _mantoVisitDatas.
			playerInfoNode.visitData = _visitData;
			_mantoVisitDatas = _visitData.mantoVisitDatas;
			int mantoCount = _mantoVisitDatas.Count;
			mantoList.numItems = mantoCount;
			// Sizes the list to show all mantoCount items, so the list itself does not scroll.
			mantoList.ResizeToFit (mantoCount);
		}



		void ListItemRenderer (int index, GObject obj)
		{
			VisitMantoCellNode cell = obj as VisitMantoCellNode;
			cell.mantoVisitData = _mantoVisitDatas [index];
		}

		public static VisitContentNode CreateInstance ()
		{
			return (VisitContentNode)UIPackage.CreateObject("VisitUI", "VisitContentNode");
		} 

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			mantoList = (GList)GetChildAt(1);
			playerInfoNode = (PlayerInfoCellNode)GetChildAt(2);
		}
	}
}

/*
 * Shows the manto entries as a virtual vertical list and scrolls it so a chosen entry lands at set
 * positions on screen. The list lays out a header item, then one cell per entry from
 * ShowMantoDatas, then a come-soon cell and a bottom item. The renderer records the header, cell
 * and bottom heights, and every scroll method works out offsets from those stored heights, so
 * items must have rendered before scrolling. Data reloads on construction and on two
 * notifications, which are unregistered on Dispose.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using UnityEngine;

namespace EducationUI
{
	public class MantoNode : FairyGUI.GComponent
	{
		/// <summary>
		/// Height of an entry cell, taken from the last entry rendered; the scroll math assumes
		/// every entry cell has this height.
		/// </summary>
		float _mantoHeight;
		float _mantoGroundHeight;
		/// <summary>
		/// Actual height of the bottom item at index Count + 2; only ScrollToCentreAni subtracts
		/// it.
		/// </summary>
		float _mantoLastHeight;
		/// <summary>
		/// Entry data behind list indices 1..Count, where list index i shows entry i - 1.
		/// </summary>
		List<MantoData> _mantoDatas;
		public int collectMaxCountForSpin;
		public int collectCurrentCountForSpin;
		public const string ShowSpinEntryMantoId = nameof(ShowSpinEntryMantoId);
		public const string SpinEntryDisappearTime = nameof(SpinEntryDisappearTime);
		public const string SpinEntryAppearTime = nameof(SpinEntryAppearTime);
		public int guideMantoId;

		public Controller type;
		public GList list;
		public GGraph mask;
		public const string URL = "ui://i5c3g3lsgwnt6";

		public bool TestShowUI = true;
		public MantoData[] activatedMantoDatas { get; private set; }

		/// <summary>
		/// Searches only the cells the virtual list has currently created, so an entry scrolled out
		/// of view gives null, as does an unknown id. The come-soon cell is skipped because its
		/// MantoData is null.
		/// </summary>
		public MantoCellNode GetMantoCellNode(int mantoId)
		{
			MantoCellNode assetNode = null;
			foreach (var node in list.GetChildren())
			{
				if (node is MantoCellNode mantoCellNode)
				{
					if (mantoCellNode.MantoData == null)
					{
						continue;
					}

					if (mantoCellNode.MantoData.id == mantoId)
					{
						assetNode = mantoCellNode;
						break;
					}
				}
			}
			return assetNode;
		}
		
		public List<MantoCellNode> GetAllMantoCellNode()
		{
			List<MantoCellNode> nodeList = new List<MantoCellNode>();
			foreach (var node in list.GetChildren())
			{
				if (node is MantoCellNode mantoCellNode)
				{
					if (mantoCellNode.MantoData == null)
					{
						continue;
					}
					nodeList.Add(mantoCellNode);
				}
			}
			return nodeList;
		}

		/// <summary>
		/// base.ConstructFromResource runs ConstructFromXML, so list and type are assigned before
		/// Awake uses them.
		/// </summary>
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

		/// <summary>
		/// Unregisters the notifications first so their handlers stop reloading a list that
		/// base.Dispose tears down.
		/// </summary>
		public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
		}

		void Awake()
		{
			// Provider and renderer must be in place before ReloadList sets numItems, since the
			// list requests items through them.
			list.SetVirtual();
			list.itemProvider = ListItemProvider;
			list.itemRenderer = ListItemRenderer;
			ReloadList();
			// The spin target is 3 plus whatever IntConvert.toCCRandomIndex(3) returns, and the
			// count toward it starts at 0.
			collectMaxCountForSpin = IntConvert.toCCRandomIndex(3) + 3;
			collectCurrentCountForSpin = 0;
			NotificationCenter.Default.Register("UserDataReload", this, m =>
			{
				ReloadList();
			});
			NotificationCenter.Default.Register("MantoSpeedUpMantoUnlockByTypeResult", this, m =>
			{
				// Reloads only when the handler's entry count differs from the count stored at the
				// last reload.
				if (DataHandler<MantoDataHandler>.Instance.ShowMantoDatas.Count !=_mantoDatas.Count)
				{
					ReloadActivateList();
				}
			});
			type.selectedPage = GlobalController.Instance.isIpad ? "ipad" : "none";
		}

		void ReloadData()
		{
			_mantoDatas = DataHandler<MantoDataHandler>.Instance.ShowMantoDatas;
			activatedMantoDatas = _mantoDatas.FindAll((MantoData x) => x.Status == MantoStatus.Activate).ToArray();
		}

		void ReloadList()
		{
			ReloadData();
			// Three extra items surround the entries: the header at 0, the come-soon cell at Count
			// + 1 and the bottom item at Count + 2. With 5 entries, numItems is 8.
			list.numItems = _mantoDatas.Count + 3;
			list.scrollItemToViewOnClick = false;

			// While guide 51 is incomplete, the cell whose id is one past the guide trigger's
			// MantoId gets its lock and unlocked nodes set by the guide step.
			if (!DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51))
			{
				int mantoId = DataHandler<GuideDataHandler>.Instance.GetGuideConfig(51).Trigger.MantoId;
				MantoCellNode cell = GetMantoCellNode(mantoId + 1);

				if (cell == null)
				{
					// Nothing is adjusted when that cell is not currently created.
					return;
				}
				
				bool isActive = true;
				GuideData curGuide = DataHandler<GuideDataHandler>.Instance.CurrentGuideData;
				if (curGuide != null)
				{
					int stepId = curGuide.Data.intValue("stepId", 0);
					// Step 6 or later makes isActive false, so both nodes become visible. With no
					// current guide, or an earlier step, both stay hidden.
					if (stepId >= 6)
					{
						isActive = false;
					}
				}
				
				cell.lockNode.visible = !isActive;
				cell.unlockedNode.visible = !isActive;
			}
		}

		public void ReloadActivateList()
		{
			ReloadData();
			// numItems passes through the entry count before it settles at Count + 3, the same
			// layout that ReloadList sets.
			list.numItems = _mantoDatas.Count;
			list.numItems = _mantoDatas.Count + 3;
		}

		void OnDestroy()
		{
			NotificationCenter.Default.RemoveRegister("UserDataReload", this);
			NotificationCenter.Default.RemoveRegister("MantoSpeedUpMantoUnlockByTypeResult", this);
		}

		/// <summary>
		/// Matches the numItems layout: the cell resource serves both the entries and the come-soon
		/// slot. With 5 entries, index 6 is come-soon and index 7 is the bottom item.
		/// </summary>
		string ListItemProvider(int index)
		{
			if (index == 0)
			{
				return UIPackage.NormalizeURL("ui://EducationUI/MantoListExtraNode");
			}

			if (index == _mantoDatas.Count + 1)
			{
				return UIPackage.NormalizeURL("ui://EducationUI/MantoCellNode");
			}

			if (index == _mantoDatas.Count + 2)
			{
				return UIPackage.NormalizeURL("ui://EducationUI/MantoBottomNode");
			}

			return UIPackage.NormalizeURL("ui://EducationUI/MantoCellNode");
		}

		void Test(EventContext EC)
		{
			Debug.Log(EC);
		}

		void ListItemRenderer(int index, GObject obj)
		{
			if (index == 0)
			{
				MantoListExtraNode extraNode = obj as MantoListExtraNode;
				extraNode.onClick.AddCapture(Test);
				_mantoGroundHeight = extraNode.height;
			}
			else if (index == _mantoDatas.Count + 1)
			{
				MantoCellNode comeSoonCell = obj as MantoCellNode;
				comeSoonCell.mantoNode = this;
				comeSoonCell.activateNode.foremanNode.mantoNode = this;
				comeSoonCell.MantoData = null;
				comeSoonCell.ReloadComeSoon(true);
			}
			else if (index == _mantoDatas.Count + 2)
			{
				_mantoLastHeight = obj.actualHeight;
			}
			else
			{
				MantoCellNode cell = obj as MantoCellNode;
				cell.mantoNode = this;
				cell.activateNode.foremanNode.mantoNode = this;
				// The index is offset by one because the header takes index 0.
				cell.MantoData = _mantoDatas.objectValue(index - 1);
				cell.ReloadComeSoon(false);
				_mantoHeight = cell.height;
				if (!CommonConfig.IsProduction())
				{
					cell.ReloadTestUI();
				}
			}
		}

		public void ScrollToBottom(int mantoId, TweenCallback callback)
		{
			// FindIndex gives -1 for an unknown id, so index + 1 becomes 0 and the target is the
			// top of the first cell.
			int index = _mantoDatas.FindIndex(x => x.id == mantoId);
			
			Vector2 topolLocation = new Vector2(0, GRoot.inst.height - 195);
			Vector2 topPoint = GRoot.inst.TransformPoint(topolLocation, list);
			
			// The lower edge of the entry, which is the header plus index + 1 cell heights, is
			// placed on the row 195 above the root's bottom. For example, header 300, cell 200,
			// index 4 and row 800 give 300 + 1000 - 800 = 500.
			float neeY = _mantoGroundHeight + _mantoHeight * (index + 1) - topPoint.y;
			float y = list.scrollPane.posY;
			float delY = y - neeY;
			// The list jumps without animation and only when the offset changes; the callback then
			// runs at once.
			if (!delY.isAbsZero())
			{
				list.scrollPane.SetPosY(neeY, false);
			}

			if (callback != null)
			{
				callback();
			}
		}
		public float ScrollToCentre(int mantoId, TweenCallback callback = null)
		{
			int index = _mantoDatas.FindIndex(
				(MantoData x) => x.id == mantoId
			);

			return ScrollToCentreAni(index, callback);
		}

		public float ScrollToCentreComeSoon(TweenCallback callback = null)
		{
			// Count + 1 is the come-soon slot's list index, and it is used here as the cell count.
			int index = _mantoDatas.Count + 1;
			return ScrollToCentreAni(index, callback);
		}

		float ScrollToCentreAni(int index, TweenCallback callback = null)
		{
			Vector2 topolLocation = new Vector2(0, GRoot.inst.height - 1500);
			Vector2 topPoint = GRoot.inst.TransformPoint(topolLocation, list);
			
			// 设置y轴
			float neeY = _mantoGroundHeight + _mantoHeight * index - _mantoLastHeight - topPoint.y;
			float y = list.scrollPane.posY;
			float delY = y - neeY;
			if (!delY.isAbsZero())
			{
				list.scrollPane.SetPosY(neeY, false);
			}

			// Returns 0.2 when a callback is given, which is the delay before the sequence bound
			// to this node fires it. Otherwise it returns 0 and schedules nothing.
			float time = 0;
			if (callback != null)
			{
				time = 0.2f;
				Sequence sequence = FairyGUIAction.CreateSequence(this);
				sequence.AppendInterval(0.2f);
				sequence.AppendCallback(() =>
				{
					callback();
				});
			}

			return time;
		}
		
		/// <summary>
		/// Works out the ScrollToCentre target without the bottom-height term and without
		/// scrolling. It returns that target when it differs from the current offset, and 0
		/// otherwise.
		/// </summary>
		public float ScrollToCentreY(int mantoId)
		{
			int index = _mantoDatas.FindIndex(
				(MantoData x) => x.id == mantoId
			);

			Vector2 topolLocation = new Vector2(0, GRoot.inst.height - 1500);
			Vector2 topPoint = GRoot.inst.TransformPoint(topolLocation, list);

			float neeY = _mantoGroundHeight + _mantoHeight * index - topPoint.y;
			float y = list.scrollPane.posY;
			float delY = y - neeY;
			if (!delY.isAbsZero())
			{
				return neeY;
			}
			return 0;
		}
		
		public bool CheckNeedScroll(int mantoId)
		{
			int index = _mantoDatas.FindIndex(
				(MantoData x) => x.id == mantoId
			);
			Vector2 localtion1 = new Vector2(0, 195);
			Vector2 point = GRoot.inst.TransformPoint(localtion1, list);
			
			Vector2 localtionTemp = new Vector2(0, GRoot.inst.height - 195);
			Vector2 pointTemp = GRoot.inst.TransformPoint(localtionTemp, list);
			
			// The entry's span in view coordinates. For example, header 300, cell 200, index 2 and
			// posY 400 give 300..500, and the method returns false only if that span lies within
			// the two converted rows.
			float miny = _mantoGroundHeight + _mantoHeight * index - list.scrollPane.posY;
			float maxy = miny + _mantoHeight;
			
			return !(point.y <= miny && maxy <= pointTemp.y);
		}

		public void ReloadTestUI()
		{
			ReloadList();
		}

		public void UpGotoDownTest(bool isUp)
		{
			Sequence sequence = FairyGUIAction.CreateSequence(this);
			sequence.AppendInterval(0.5f);
			sequence.AppendCallback(() =>
			{
				if (isUp)
				{
					list.scrollPane.ScrollTop(false);
				}
				else
				{
					list.scrollPane.ScrollBottom(false);
				}
			});
			sequence.AppendInterval(0.5f);
			sequence.AppendCallback(() =>
			{
				PlayTest(isUp);
			});
		}

		void PlayTest(bool isUp)
		{
			if (isUp)
			{
				// The duration is the scrollable height divided by 200, so 4000 takes 20 s. isUp
				// tweens linearly to the bottom; the other branch returns to 0 with the default
				// ease.
				float height = list.scrollPane.contentHeight - list.scrollPane.viewHeight;
				float speed = height / 200;
				DOTween.To(
					() => list.scrollPane.posY,
					x => list.scrollPane.posY = x,
					height,
					speed
				).SetEase(Ease.Linear).SetTarget(this);
			}
			else
			{
				float height = list.scrollPane.contentHeight - list.scrollPane.viewHeight;
				float speed = height / 200;
				DOTween.To(
					() => list.scrollPane.posY,
					x => list.scrollPane.posY = x,
					0,
					speed
				).SetTarget(this);
			}
		}

		public static MantoNode CreateInstance()
		{
			return (MantoNode)UIPackage.CreateObject("EducationUI", "MantoNode");
		}

		/// <summary>
		/// Controller 0 and children 2 and 3 are bound by position, so these indices must match the
		/// component's package layout.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			type = GetControllerAt(0);
			list = (GList)GetChildAt(2);
			mask = (GGraph)GetChildAt(3);
		}
	}
}

/*
 * Drives the limited gift pack button, which shows a looping Spine effect, a countdown to the
 * soonest-expiring limited pack and a red point tied to a stored flag. Reload scans the limit pack
 * list, keeps the smallest positive remaining time and starts a one-second timer that counts it
 * down; when it reaches zero the scan runs again. A click sets the flag to true, which hides the
 * red point. An unlock result holding certain pack types resets the flag to false. Dispose
 * unregisters both notifications, stops the timer and releases the effect and the formatter.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;

namespace EducationUI
{
	public class BoostButton : FairyGUI.GButton
	{
		private DateTimeFormatter _dateTimeFormatter;
		private Spine.Unity.SkeletonAnimation _eft269Sa;
		private int _remainTime;

		public const string URL = "ui://i5c3g3lsi58nadigc";

		public GGraph eft269Graph;
		public GTextField timeLabel;
		public GImage redPoint;

		/// <summary>
		/// This is the key of the stored flag; true means the red point was already seen and keeps
		/// it hidden.
		/// </summary>
		public string isShowLimitPackRedPointMark = "isShowLimitPackRedPointMark";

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


		void OnDestroy()
		{
			NotificationCenter.Default.RemoveRegister("UnlockSystemResult", this, null);
			NotificationCenter.Default.RemoveRegister("RefreshPackResult", this, null);
			Timers.inst.Remove(RefreshDeadline);
			if (_eft269Sa != null)
			{
				_eft269Sa.graph.removeFromParent(false);
			}

			_eft269Sa = null;
			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;
		}

		void Awake()
		{
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter (DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
			_eft269Sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_269", 1.5f, eft269Graph);
			_eft269Sa.setAnimation("ui1", true, 0, 0f);
			Reload();

			onClick.Add(ClickBoostButtonEvent);

			NotificationCenter.Default.Register("UnlockSystemResult", this, delegate(NotificationMessage msg)
			{
				var sData = ObjectConvert.toDictionary(msg.UserInfo, null);
				if (DictionaryConvert.containsKey(sData, "giftPack"))
				{
					var arr = ObjectConvert.toList(sData["giftPack"], null);
					if (ObjectConvert.isNull(arr))
					{
						return;
					}
					foreach (var t in arr)
					{
						var id = ObjectConvert.toInt(t, 0);
						if(id == 0)
						{
							continue;
						}
						GiftPackData data = DataHandler<GiftPackDataHandler>.Instance.GetCacheData(id);
						// The first matching pack type resets the stored flag so the red point
						// comes back, and break stops the loop because one reset is enough.
						if(data.Config.Type == "cowboyUpgrade"
							 || data.Config.Type == "decoration"
							 || data.Config.Type == "levelGrowth"
							 || data.Config.Type == "levelGold"
							 || data.Config.Type == "tierPackage"
							 || data.Config.Type == "cowboySkill"
							 || data.Config.Type == "cowboyFood"
							 || data.Config.Type == "cowboyPackage"
							 || data.Config.Type == "cowboyEquipment")
						{
							Common.SetBoolToUserDefaults(false, isShowLimitPackRedPointMark);
							Reload();
							break;
						}
					}
				}
			});
			NotificationCenter.Default.Register("RefreshPackResult", this, delegate(NotificationMessage msg)
			{
				var type = ObjectConvert.toString(msg.UserInfo, null);
				if(type == "tierPackage" 
					 || type == "cowboySkill"
					 || type == "cowboyFood"
					 || type == "cowboyPackage"
					|| type == "cowboyEquipment")
				{
					// This only shows the red point and leaves the stored flag as it is, so the
					// next Reload goes back to following the flag.
					redPoint.visible = true;
				}
			});
		}

		private void Reload()
		{
			// int.MaxValue means no positive time has been found yet. For example, remaining times
			// 0, 90 and 30 leave 30. An empty list, or a list of zeros, keeps the sentinel and
			// leaves the label hidden.
			_remainTime = int.MaxValue;
			// Stops any running countdown, so the countdown restarts only if a positive time
			// remains.
			Timers.inst.Remove(RefreshDeadline);
			var arr = DataHandler<GiftPackDataHandler>.Instance.GetLimitPackList();
			timeLabel.visible = false;
			foreach (var t in arr)
			{
				var time = t.RemainTime;
				if (time > 0 && time < _remainTime)
				{
					_remainTime = time;
				}
			}

			if (_remainTime != int.MaxValue && _remainTime > 0)
			{
				timeLabel.visible = true;
				// Ticks every second until Reload or OnDestroy removes it.
				Timers.inst.Add(1, -1, RefreshDeadline);
			}

			var isShowed = Common.BoolFromUserDefaults(isShowLimitPackRedPointMark);
			redPoint.visible = !isShowed;
		}

		private void RefreshDeadline(object param = null)
		{
			// Skips ticks that arrive after the button's display object is gone or disposed.
			if ((this.displayObject == null) || this.displayObject.isDisposed)
				return;

			_remainTime--;
			if (_remainTime > 0)
			{
				timeLabel.text = _dateTimeFormatter.GetFormatString(_remainTime);
			}
			else
			{
				timeLabel.visible = false;
				// At zero the list is scanned again, which picks up the next-soonest pack if there
				// is one.
				Reload();
			}
		}

		void ClickBoostButtonEvent()
		{
			Common.SetBoolToUserDefaults(true, isShowLimitPackRedPointMark);
			redPoint.visible = false;
			Reload();
		}

		public static BoostButton CreateInstance()
		{
			return (BoostButton)UIPackage.CreateObject("EducationUI", "BoostButton");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			eft269Graph = (FairyGUI.GGraph)this.GetChildAt(0);
			// Child index 1 is not bound to any field.
			timeLabel = (FairyGUI.GTextField)this.GetChildAt(2);
			redPoint = (FairyGUI.GImage)this.GetChildAt(3);
		}
	}
}

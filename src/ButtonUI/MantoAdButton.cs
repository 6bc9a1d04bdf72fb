/*
 * Drives a button offering a rewarded video ad for a gold-line speed boost, switching a controller
 * among a normal page, a cooldown page and an effect page. A repeating one-second timer and the
 * server reply both call reloadAdBtn, which reads the held ad state and fills the labels for the
 * page that applies. A click on the normal page starts the video; a positive PlayAdResult then
 * sends the speed request, and its successful reply refreshes the held data. Dispose removes the
 * registrations, the timer and the formatter.
 */
using FairyGUI;
using System.Collections.Generic;
using DG.Tweening;
using GameHTTP;
using GameLib.NotificationCenter;
using UnityEngine;

namespace ButtonUI
{
	public class MantoAdButton:GButton
	{
		/// <summary>
		/// Page names of the status controller; reloadAdBtn selects them and viewAdEvent compares
		/// against Normal.
		/// </summary>
		private const string Normal = "normal";
		private const string Next = "next";
		private const string Effecting = "effecting";
		
		public Controller status;
		
		public GRichTextField adLabel;
		
		public GTextField nextLabel;
		
		public GTextField nextTimeLabel;
		
		public GTextField speedLabel;
		
		public GTextField effectTimeLabel;
		
		public GTextField adSpeedLabel;
		
		public const string URL = "ui://1urp4ybgbdi5a5r";
		
		public override void ConstructFromResource ()
		{
			base.ConstructFromResource ();
			
			// Base construction binds the child fields from XML first, so awake can use status and
			// the labels.
			awake();
		}
		
		private void awake ()
		{
			NotificationCenter.Default.Register("PlayAdResult", this, delegate(NotificationMessage msg) {
				bool result = ObjectConvert.toBool(msg.UserInfo);
							
				// The flag limits the server request to videos started by this button's click, and
				// clearing it keeps a later ad result from repeating the request.
				if(result && _isViewAd){
					DataHandler<AdModuleDataHandler>.Instance.WebSpeedGoldLineAd();
					_isViewAd = false;
				}
			});

			NotificationCenter.Default.Register("SpeedGoldLineAdResult", this, delegate(NotificationMessage msg) {
				WebSocketMessage message = msg.UserInfo as WebSocketMessage;
								
				if(message.ErrorCode == ServerErrorCode.NO_ERROR)
				{
					reloadAdBtn();
					
					// Re-reads the held ad data so later timer ticks show the state from the
					// server reply.
					_adModuleData = DataHandler<AdModuleDataHandler>.Instance.AdModuleData;
					_speedGoldLineAdData = _adModuleData.GetSpeedGoldLineAdData();
				}
			});
			
			onClick.Add(viewAdEvent);
			
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal,2);

			_adModuleData = DataHandler<AdModuleDataHandler>.Instance.AdModuleData;
			_speedGoldLineAdData = _adModuleData.GetSpeedGoldLineAdData();
			
			reloadAdBtn();
			
			// A repeat count of 0 keeps the timer running every second until Dispose removes it,
			// so the countdown labels stay current.
			Timers.inst.Add(1, 0, reloadAdBtn);
		}
		
		public override void Dispose ()
		{
			onDestroy();
			base.Dispose ();
		}
		
		private void onDestroy ()
		{
			NotificationCenter.Default.RemoveRegister("PlayAdResult", this);
			NotificationCenter.Default.RemoveRegister("SpeedGoldLineAdResult", this);
			
			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;
			
			Timers.inst.Remove(reloadAdBtn);
		}
		
		private DateTimeFormatter _dateTimeFormatter;
		
		private AdModuleData _adModuleData;
		
		private SpeedGoldLineAdData _speedGoldLineAdData;

		private void reloadAdBtn (object param = null)
		{			
			// The effect page wins when both flags are set.
			bool cooldowning = _speedGoldLineAdData.cooldowning;
			bool effecting = _speedGoldLineAdData.effecting;
			
			if(effecting)
			{
				status.selectedPage = Effecting;
				
				speedLabel.text = string.Format(Common.LocalizedStringForKey("Speed X{0}"), _adModuleData.adModuleConfig.SpeedGoldLineAd.Speed);
				// Remaining time is end time minus the synced current time, e.g. end 1000 and now
				// 940 gives 60 to format.
				effectTimeLabel.text = _dateTimeFormatter.GetFormatString(_speedGoldLineAdData.endTime - NTPManger.Instance.time);
			}
			else if(cooldowning)
			{
				status.selectedPage = Next;
				nextLabel.text = Common.LocalizedStringForKey("NEXT IN");
				nextTimeLabel.text = _dateTimeFormatter.GetFormatString(_speedGoldLineAdData.cooldown - NTPManger.Instance.time);
			}
			else {
				status.selectedPage = Normal;
				adLabel.text = Common.LocalizedStringForKey("speed all");
				adSpeedLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), _adModuleData.adModuleConfig.SpeedGoldLineAd.Speed);
				// Grayed only on the normal page, when no video ad is available.
				this.grayed = !SingletonData<AdsManager>.Instance.HasVideoAd;
			}
			
			// The countdown pages are never shown grayed.
			if(effecting || cooldowning)
			{
				this.grayed = false;
			}
		}
		
		private bool _isViewAd;
		private void viewAdEvent ()
		{
			// Clicks on the cooldown or effect page do nothing.
			if(status.selectedPage != Normal)
			{
				return;
			}
			
			if(_adModuleData.CanPlaySpeedGoldLineAd())
			{
				// Stores whether the video started; the PlayAdResult handler needs this to send
				// the request.
				_isViewAd = SingletonData<AdsManager>.Instance.ShowVideoAd();
			}
		}
		
		public static new MantoAdButton CreateInstance ()
		{
			return (MantoAdButton)UIPackage.CreateObject("ButtonUI", "MantoAdButton");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			// Indices follow the component's layout; children 0, 2 and 7 are not bound to fields.
			status = base.GetControllerAt(1);
			adLabel = (GRichTextField)base.GetChildAt(1);
			nextLabel = (GTextField)base.GetChildAt(3);
			nextTimeLabel = (GTextField)base.GetChildAt(4);
			speedLabel = (GTextField)base.GetChildAt(5);
			effectTimeLabel = (GTextField)base.GetChildAt(6);
			adSpeedLabel = (GTextField)base.GetChildAt(8);
		}
	}
}

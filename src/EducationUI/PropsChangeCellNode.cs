/*
 * Fills a cell showing how a speed-up prop changes when a given manto is reached: it is newly
 * unlocked, gets a higher rate or gets a longer effect time. Reload scans the recover config list
 * and stops at the first config tied to the manto. It selects a controller page and fills the
 * icons and labels for that change, and hides the cell when no config matches.
 */
using FairyGUI;
using DG.Tweening;
using UnityEngine;
using BestHTTP.JSON;
using UI;
using CommonUI;

namespace EducationUI
{
	public class PropsChangeCellNode:GComponent
	{
		/// <summary>
		/// Page indices of the change controller.
		/// </summary>
		private const int _unlock = 0;
		private const int _upgradeRate = 1;
		private const int _upgradeTime = 2;
		
		public Controller change;
		public GLabel currentIconNode;
		public GLabel afterIconNode;
		public GTextField eftCurrentLabel;
		public GTextField eftAfterLabel;

		public const string URL = "ui://i5c3g3lsguqstaditq";
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			change = base.GetControllerAt(0);
			currentIconNode = (GLabel)base.GetChildAt (2);
			afterIconNode = (GLabel)base.GetChildAt (3);
			eftCurrentLabel = (GTextField)base.GetChildAt(4);
			eftAfterLabel = (GTextField)base.GetChildAt(5);
		}
		
		public void Reload (MantoData mantoData)
		{
			this.visible = true;
			
			if(ObjectConvert.isNull(mantoData))
			{
				this.visible = false;
				return;
			}

			// Only running or unlocking mantos can show a change.
			if (mantoData.Status != MantoStatus.Running && mantoData.Status != MantoStatus.Unlocking)
			{
				this.visible = false;
				return;
			}

			int mantoId = mantoData.id;
			
			SpeedUpPropsIconNode curNode = this.currentIconNode as SpeedUpPropsIconNode;
			SpeedUpPropsIconNode afterNode = this.afterIconNode as SpeedUpPropsIconNode;
			
			foreach (SpeedUpPropsConfig config in DataHandler<SpeedUpPropsDataHandler>.Instance.GetRecoverConfigList())
			{
				UnlockConditionConfig unlockCondition = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockConditionConfig("speedupPropsItem", config.Id);
				
				// Checks run in this order for each config, so an unlock wins over a rate or time
				// change that the same config ties to this manto.
				if(unlockCondition.MantoId == mantoId)
				{
					this.change.selectedIndex = _unlock;
					curNode.Config = config.ObjectConfig;
					
					return;
				}
				else if(config.RateChangeMantoId == mantoId)
				{
					this.change.selectedIndex = _upgradeRate;
					curNode.Config = config.ObjectConfig;
					afterNode.PropConfig = config;
					
					return;
				}
				else if(config.EffectTimeChangeMantoId == mantoId)
				{
					this.change.selectedIndex = _upgradeTime;
					curNode.Config = config.ObjectConfig;
					afterNode.PropConfig = config;
					// Effect times get the localized seconds suffix, e.g. 30 followed by the "S"
					// string.
					this.eftCurrentLabel.text = config.EffectTime + Common.LocalizedStringForKey("S");
					this.eftAfterLabel.text = config.NextEffectTime + Common.LocalizedStringForKey("S");
					
					return;
				}
			}
			
			// Reached only when no config refers to the manto.
			this.visible = false;
		}

		public new static PropsChangeCellNode CreateInstance()
		{
			return (PropsChangeCellNode)UIPackage.CreateObject("EducationUI", "PropsChangeCellNode");
		}

	}
}

/*This is a generated file, you can modify all of this*/
using DG.Tweening;
using FairyGUI;

namespace Battle{
	/// <summary>
	/// EquipmentSkillButton
	/// </summary>
	public class EquipmentSkillButton : FairyGUI.GButton
	{
		/// <summary>
		/// When true, alertAni plays on entering CanUse and then again every _delay seconds while
		/// the button stays in CanUse.
		/// </summary>
		public bool IsTipsAni = false;
		/// <summary>
		/// Seconds counted since the last alertAni play; it is compared against _delay in
		/// updateStatus.
		/// </summary>
		private float _curDelay = 0f;
		private float _delay = 0f;
		private EquipmentSkillNodeStatus _status;
		private Spine.Unity.SkeletonAnimation _effectTopSa;
		private Spine.Unity.SkeletonAnimation _effectBottomSa;
		public EquipmentSkillData equipmentSkillData;
		public int equipmentSkillId;
		public const string URL = "ui://14mji3uqtr261f";

		public FairyGUI.Controller bgStatus;
		public FairyGUI.Controller type;
		public FairyGUI.Controller skillStatus;
		public FairyGUI.GImage nullIcon;
		public FairyGUI.GImage skillBg;
		public FairyGUI.GGraph effectBottomSaGraph;
		public FairyGUI.GGraph effectTopSaGraph;
		public FairyGUI.GLoader iconNode;
		public FairyGUI.GProgressBar skillMaskBarNode;
		public FairyGUI.GLoader skillIcon;
		public FairyGUI.GTextField countLabel;
		public FairyGUI.GTextField tipsLabel;
		public FairyGUI.Transition alertAni;
		public EquipmentSkillButton()
		{
		}
		/// <summary>
		/// The setter returns early on an unchanged value, so each branch's visual reset runs only
		/// on a real transition. Every branch hides the top effect with scale 0; it grows back only
		/// through showUseingEffect.
		/// </summary>
		EquipmentSkillNodeStatus status
		{
			get { return _status;}
			set
			{
				if (_status == value)
				{
					return;
				}
				_status = value;
				if (_status == EquipmentSkillNodeStatus.CanUse)
				{
					effectTopSaGraph.scale = new UnityEngine.Vector2(0f, 0f);
					bgStatus.selectedPage = "hadIcon";
					skillMaskBarNode.visible = false;
					skillMaskBarNode.value = 100f;
					skillIcon.grayed = false;
					iconNode.grayed = false;
					if (IsTipsAni)
					{
						alertAni.Play();
						// Restarts the count so the next replay comes 2 s after this play.
						_curDelay = 0f;
						_delay = 2f;
					}
				}
				else if (_status == EquipmentSkillNodeStatus.Cooldowning)
				{
					skillMaskBarNode.visible = true;
					// The mask starts full on entering cooldown; updateStatus then lowers it each
					// frame.
					skillMaskBarNode.value = 100f;
					skillIcon.grayed = false;
					iconNode.grayed = false;
					effectTopSaGraph.scale = new UnityEngine.Vector2(0f, 0f);
					bgStatus.selectedPage = "hadIcon";
					alertAni.Stop();
				}
				else if (_status == EquipmentSkillNodeStatus.NotUse)
				{
					effectTopSaGraph.scale = new UnityEngine.Vector2(0f, 0f);
					skillMaskBarNode.visible = false;
					// NotUse greys both icons and hides the mask.
					skillIcon.grayed = true;
					iconNode.grayed = true;
					bgStatus.selectedPage = "hadIcon";
					alertAni.Stop();
				}
				else if (_status == EquipmentSkillNodeStatus.Useing)
				{
					effectTopSaGraph.scale = new UnityEngine.Vector2(0f, 0f);
					bgStatus.selectedPage = "hadIcon";
					skillMaskBarNode.visible = true;
					skillMaskBarNode.value = 100f;
					skillIcon.grayed = false;
					iconNode.grayed = false;
					alertAni.Stop();
				}
				else if (_status == EquipmentSkillNodeStatus.NULL)
				{
					// NULL is the empty-slot look: it shows the "none" background page and clears
					// the count text.
					bgStatus.selectedPage = "none";
					effectTopSaGraph.scale = new UnityEngine.Vector2(0f, 0f);
					countLabel.text = string.Empty;
					skillMaskBarNode.visible = false;
					skillMaskBarNode.value = 100f;
					skillIcon.grayed = false;
					iconNode.grayed = false;
					alertAni.Stop();
				}
			}
		}
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			// FairyGUI binds the child fields through ConstructFromXML during
			// base.ConstructFromResource, so Awake can use effectTopSaGraph and
			// effectBottomSaGraph.
			Awake();
		}
		
		public override void Dispose()
		{
			// The per-frame callback is removed before base disposal, so updateStatus never
			// touches disposed children.
			OnDestroy();
            base.Dispose();
		}
		private void OnDestroy()
		{
			FairyGUI.Timers.inst.Remove(updateStatus);
		}
		private void Awake()
		{
			FairyGUI.Timers.inst.AddUpdate(updateStatus);
			_effectTopSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_266",2f,this.effectTopSaGraph);
			_effectTopSa.setAnimationForTrack(0, "ui1", true);
			// The top effect loops "ui1" from the start but stays invisible at scale 0 until
			// showUseingEffect grows it.
			effectTopSaGraph.scale = new UnityEngine.Vector2(0f, 0f);

			effectBottomSaGraph.scale = new UnityEngine.Vector2(1f, 1f);
			_effectBottomSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_271",2f,this.effectBottomSaGraph);
			effectBottomSaGraph.scale = new UnityEngine.Vector2(0.5f, 0.5f);
			effectBottomSaGraph.visible = false;
		}

		/// <summary>
		/// Shows the bottom effect only for the length returned by setAnimation, fades the mask in
		/// over 1/6 s, and grows the top effect to full size over 0.5 s. The stopAllActions calls
		/// cancel tweens from any earlier use.
		/// </summary>
		private void showUseingEffect()
		{
			effectBottomSaGraph.stopAllActions();
			effectBottomSaGraph.visible = true;
			skillMaskBarNode.visible = true;
			skillMaskBarNode.value = 100f;
			// Alpha starts at 0 so the fade below runs from 0 to 1.
			skillMaskBarNode.alpha = 0f;

			var animationDuration = _effectBottomSa.setAnimation("ui2", false);
			var seq = effectBottomSaGraph.CreateSequence();
			seq.AppendInterval(animationDuration).OnComplete(() =>
			{
				effectBottomSaGraph.visible = false;
			});

			skillMaskBarNode.DoTweenFade(1f, 0.16666667f);

			effectTopSaGraph.stopAllActions();
			effectTopSaGraph.DoTweenScale(new UnityEngine.Vector2(1f, 1f), 0.5f);
		}

		private void hideUseingEffect()
		{
			effectTopSaGraph.stopAllActions();
			effectTopSaGraph.DoTweenScale(new UnityEngine.Vector2(0f, 0f), 0.5f);
			effectBottomSaGraph.stopAllActions();
			effectBottomSaGraph.visible = false;
		}

		/// <summary>
		/// Per-frame state machine. Useing moves on once isEffect turns false: to NotUse if no
		/// count is left, otherwise to Cooldowning. Cooldowning becomes CanUse when currentCooldown
		/// drops to 0 or below. CanUse only drives alertAni replays. NotUse and NULL do nothing
		/// here.
		/// </summary>
		private void updateStatus(object param = null)
		{
			if (equipmentSkillData == null)
			{
				return ;
			}
			if (_status == EquipmentSkillNodeStatus.Useing)
			{
				if (equipmentSkillData.isEffect == false)
				{
					hideUseingEffect();
					if (equipmentSkillData.currentCount <= 0)
					{
						status = EquipmentSkillNodeStatus.NotUse;
					}
					else
					{
						status = EquipmentSkillNodeStatus.Cooldowning;
					}
				}
			}
			else if (_status == EquipmentSkillNodeStatus.Cooldowning)
			{
				if (equipmentSkillData.currentCooldown <= 0f)
				{
					status = EquipmentSkillNodeStatus.CanUse;
				}
				else
				{
					// The mask shows the share of cooldown left: 4.5 s left of 6 s gives
					// round(75.0) = 75.
					int progress = UnityEngine.Mathf.RoundToInt(equipmentSkillData.currentCooldown / equipmentSkillData.cooldown * 100);
					skillMaskBarNode.value = progress;
				}
			}
			else if (_status == EquipmentSkillNodeStatus.CanUse)
			{
				if (IsTipsAni)
				{
					// Adds frame time; with _delay at 2 the alert replays roughly every 2 s.
					_curDelay += UnityEngine.Time.deltaTime;
					if (_curDelay >= _delay)
					{
						_curDelay = 0f;
						alertAni.Play();
					}
				}
			}
		}

		/// <summary>
		/// A missing "skillData" entry, or one that is not an EquipmentSkillData, empties the slot.
		/// Otherwise the button enters Cooldowning when charges remain and NotUse when none remain.
		/// Because the status setter skips unchanged values, reloading while already in Cooldowning
		/// leaves the mask as it is.
		/// </summary>
		public void reloadData(System.Collections.Generic.Dictionary<string,object> config)
		{
			equipmentSkillData = config.objectValue("skillData",null) as EquipmentSkillData;
			if (equipmentSkillData == null)
			{
				clearData();
			}
			else
			{
				equipmentSkillId = equipmentSkillData.Id;
				this.skillStatus.selectedPage = equipmentSkillData.SkillId.toString();

				iconNode.url = config.stringValue("iconUrl",null);
				 countLabel.text = equipmentSkillData.currentCount.ToString();
				status = (equipmentSkillData.currentCount > 0)?EquipmentSkillNodeStatus.Cooldowning:EquipmentSkillNodeStatus.NotUse;
			}
		}

		public void clearData()
		{
			equipmentSkillId = 0;
			equipmentSkillData = null;
			status = EquipmentSkillNodeStatus.NULL;
		}

		/// <summary>
		/// Ignored without data. The count text is refreshed before switching to Useing, and
		/// updateStatus later moves the button out of Useing.
		/// </summary>
		public void UseSkill()
		{
			if (equipmentSkillData != null)
			{
				countLabel.text = equipmentSkillData.currentCount.ToString();
				status = EquipmentSkillNodeStatus.Useing;
				showUseingEffect();
			}
		}

		public static EquipmentSkillButton CreateInstance()
		{
			return (EquipmentSkillButton)FairyGUI.UIPackage.CreateObject("Battle", "EquipmentSkillButton");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.bgStatus = this.GetControllerAt(0);
			this.type = this.GetControllerAt(1);
			this.skillStatus = this.GetControllerAt(2);
			this.nullIcon = (FairyGUI.GImage)this.GetChildAt(0);
			this.skillBg = (FairyGUI.GImage)this.GetChildAt(1);
			this.effectBottomSaGraph = (FairyGUI.GGraph)this.GetChildAt(2);
			this.effectTopSaGraph = (FairyGUI.GGraph)this.GetChildAt(3);
			this.iconNode = (FairyGUI.GLoader)this.GetChildAt(4);
			this.skillMaskBarNode = (FairyGUI.GProgressBar)this.GetChildAt(6);
			this.skillIcon = (FairyGUI.GLoader)this.GetChildAt(7);
			this.countLabel = (FairyGUI.GTextField)this.GetChildAt(8);
			this.tipsLabel = (FairyGUI.GTextField)this.GetChildAt(9);
			this.alertAni = this.GetTransitionAt(0);
		}
	}
}

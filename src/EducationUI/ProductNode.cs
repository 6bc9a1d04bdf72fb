/*
 * Shows a dropped product icon with a drop tween and a looping glow and star effect. Setting
 * objectData picks the icon URL from the object's type, and productAniData sets position and
 * visibility. PlayDropAnimation runs two sequences side by side: a bouncing vertical path that
 * posts a guide notification when done, and a horizontal move that ends with the caller's
 * callback. PlayAnimation waits, then shows the glow and starts three looping star pulses.
 * hideAnimation resets the effect, and Dispose stops the actions held on the node.
 */
using System;
using FairyGUI;
using DG.Tweening;
using LitJson;
using UnityEngine;
using Spine.Unity;
using UI;
using Spine;
using Antlr.Runtime.Collections;
using GameLib.NotificationCenter;

namespace EducationUI
{
	public class ProductNode:GComponent
	{
		private ProductAnimationData _productAniData;

		public ProductAnimationData productAniData
		{
			get{return _productAniData;}
			set{
				_productAniData = value;
				
				// A null value is stored but leaves position and visibility as they were.
				if (_productAniData == null)
				{
					return;
				}
				
				this.visible = productAniData.visible;
				this.xy = productAniData.pos;
			}
		}

		private ObjectConfig _objectData;
		public ObjectConfig objectData
		{
			get{return _objectData;}
			set{
				_objectData = value;
				
				if (_objectData == null)
				{
					return;
				}
				
				// Ores take the drop URL from their config looked up by id, resources use their
				// own URL, and any other type uses the object's full URL.
				if (_objectData.Type == "ore")
				{
					OreData oreData = objectData.Inst as OreData;
					OreConfig oreConfig = DataHandler<OreDataHandler>.Instance.GetConfigData(oreData.id);
					
					productIcon.icon = oreConfig.DropUrl;
				}
				else if (objectData.Type == "resource")
				{
					ResourceData resourceData = objectData.Inst as ResourceData;
					productIcon.icon = resourceData.Url;
				}
				else {
					productIcon.icon = objectData.FullUrl;
				}
			}
		}
		
		public GImage effectDown1;
		
		public GLoader productIcon;
		
		public GImage starNode1;
		
		public GImage starNode2;
		
		public GImage starNode3;
		
		public Transition effectDownAni;
		
		public const string URL = "ui://i5c3g3lsrd6fa5";
		
		public override void ConstructFromResource ()
		{
			base.ConstructFromResource ();
			
			Awake();
		}
		
		public override void Dispose ()
		{
			OnDestroy();
			base.Dispose ();
		}
		
		private void Awake()
		{
			// The node does not take touch events.
			this.touchable = false;
			hideAnimation();
			
			// The glow transition starts stopped; ShowEffect plays it.
			effectDownAni.Stop();
		}
		
		private void OnDestroy()
		{
			FairyGUIAction.stopAllActions(this);
		}
		
		private void hideAnimation ()
		{
			effectDown1.visible = false;
			effectDown1.alpha = 0;
			
			starNode1.visible = false;
			starNode2.visible = false;
			starNode3.visible = false;
			
			FairyGUIAction.stopAllActions(starNode1);
			FairyGUIAction.stopAllActions(starNode2);
			FairyGUIAction.stopAllActions(starNode3);
		}
		
		public void PlayDropAnimation (Vector2 startPos, Vector2 endPos, TweenCallback callback)
		{
			hideAnimation();
			this.xy = startPos;
			
			// Vertical path: up to y 100, fall to endPos.y, to 350, back to endPos.y, taking 1/6 +
			// 1/5 + 1/15 + 1/15 = 0.5 s in total.
			FairyGUIAction.CreateSequence(this, UpdateType.Normal, false)
				.Append(this.DoTweenMoveY(100f, 1/6f, true).SetEase(Ease.OutCubic))
				.Append(this.DoTweenMoveY(endPos.y, 1/5f, true).SetEase(Ease.InQuad))
				.Append(this.DoTweenMoveY(350f, 1/15f, true).SetEase(Ease.OutCubic))
				.Append(this.DoTweenMoveY(endPos.y, 1/15f, true).SetEase(Ease.InQuad))
				.OnComplete(AnimationCallBack);
			
			// Runs alongside the vertical sequence over the same 0.5 s; the caller's callback
			// fires when the horizontal move ends.
			FairyGUIAction.CreateSequence(this, UpdateType.Normal, false)
				.Append(this.DoTweenMoveX(endPos.x, 0.5f))
				.SetTarget(this)
				.OnComplete(callback);
		}
		
		private void AnimationCallBack ()
		{
			NotificationCenter.Default.Post("GuideStepInMantoProduceOreNotification");
		}
		
		public void PlayAnimation ()
		{
			hideAnimation();

			// No effect plays when the icon matches the URL of cached resource 1.
			if (this.productIcon.icon == DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).Url)
			{
				return;
			}

			// After 1.5 s ShowEffect shows the glow and stars, then the glow fades in from 0 to 1
			// over a third of a second.
			FairyGUIAction.CreateSequence(this.effectDown1, UpdateType.Normal, false)
				.AppendInterval(1.5f)
				.AppendCallback(ShowEffect)
				.Append(this.effectDown1.DoTweenFade(1, 0.333333333f, true));
		}
		
		private void ShowEffect ()
		{
			this.effectDown1.visible = true;
			this.effectDown1.alpha = 0;
			effectDownAni.Play(int.MaxValue, 0);
			
			starNode1.visible = true;
			// Stars start at zero scale so their tweens grow them from nothing.
			starNode1.SetScale(0, 0);

			starNode2.visible = true;
			starNode2.SetScale(0, 0);

			starNode3.visible = true;
			starNode3.SetScale(0, 0);
			
			// Star 1 gets a random delay factor; the fixed 3 and 4 make stars 2 and 3 start later.
			playStarAni(starNode1, IntConvert.toWDRandomIndex(1));
			playStarAni(starNode2, 3);
			playStarAni(starNode3, 4);
		}

		private void playStarAni(GImage node, float index)
		{
			// Delay is (8 + r) thirtieths of a second times index, e.g. r 4 and index 3 gives
			// 12/30 × 3 = 1.2 s; scale is (72 + r)/100, e.g. r 20 gives 0.92.
			float delay = (8 + IntConvert.toWDRandomIndex(8)) / 30f * index;
			float scale = (72 + IntConvert.toWDRandomIndex(47)) / 100f;
			
			// Each loop waits, grows, shrinks to zero and pauses 0.5 s; -1 loops forever, and the
			// delay repeats in every loop.
			FairyGUIAction.CreateSequence(node, UpdateType.Normal, false)
				.AppendInterval(delay)
				.Append(node.DoTweenScale(new Vector2(scale, scale), 1 / 3f).setCurveEase(0.0f, 0.58f, 0.38f, 1))
				.Append(node.DoTweenScale(new Vector2(0, 0), 1 / 3f).setCurveEase(0.53f, 0.0f, 0.75f, 1))
				.AppendInterval(0.5f)
				.SetLoops(-1, LoopType.Restart);
		}
		
		public static new ProductNode CreateInstance ()
		{
			return (ProductNode)UIPackage.CreateObject("EducationUI", "ProductNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			effectDown1 = (GImage)base.GetChildAt(0);
			productIcon = (GLoader)base.GetChildAt(1);
			starNode1 = (GImage)base.GetChildAt(2);
			starNode2 = (GImage)base.GetChildAt(3);
			starNode3 = (GImage)base.GetChildAt(4);
			effectDownAni = base.GetTransitionAt(0);
		}
	}
}

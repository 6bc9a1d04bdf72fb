/*
 * Shows the player's VIP level icon, score progress toward the next level and a description, and
 * opens the shop at its pay section from a button. reload fills everything from a VipScoreData.
 * The shop button handler is added at construction and removed at disposal.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using GameLib;
using System.Collections.Generic;
using CommonUI;


namespace VIPUI
{
	public class VIPProgressNode : GComponent
	{
		public GButton shopBtn;
		public VIPScoreProgressBar scoreProgressBar;
		public VIPDescLabelNode descLabelNode;
		public GButton vipNode;

		public const string URL = "ui://rp2ll7lbh7sk2";

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			awake();
		}

		public override void Dispose()
		{
			destory();
			base.Dispose();
		}
		
		private void awake()
		{	
			shopBtn.onClick.Add(shopBtnEvent);
		}
		
		private void destory()
		{
			shopBtn.onClick.Remove(shopBtnEvent);
		}
		
		public void reload(VipScoreData data)
		{
			int level = data.Level;
			VipIconNode vipIconNode = vipNode as VipIconNode;
			vipIconNode.reload(level);
			
			int currentScore = data.CurrentScore;
			// With NextScore 0 the current score becomes the max, so the bar is full, for example
			// 5000 with next 0 shows 5000/5000.
			int nextScore = data.NextScore == 0 ? currentScore : data.NextScore;

			scoreProgressBar.pointsProgressBar.max = nextScore;
			scoreProgressBar.pointsProgressBar.value = currentScore;
			scoreProgressBar.scoreLabel.text = currentScore + "/" + nextScore;
			
			descLabelNode.reload(data);
		}
		
		private void shopBtnEvent()
		{
			ShopWindow window = new ShopWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(window);
			// moveToPay is called on the window after ShowWindow has been asked to show it.
			window.moveToPay();
		}

		public static VIPProgressNode CreateInstance()
		{
			return (VIPProgressNode)UIPackage.CreateObject("VIPUI", "VIPProgressNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			shopBtn = (GButton)GetChildAt(0);
			scoreProgressBar = (VIPScoreProgressBar)GetChildAt(1);
			descLabelNode = (VIPDescLabelNode)GetChildAt(2);
			// Child 3 is not bound to a field.
			vipNode = (GButton)GetChildAt(4);
		}
	}
}

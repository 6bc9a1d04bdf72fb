/*
 * Lays out the education screen's main node to fill the screen. On iPhone X it leaves room for two
 * filler bars at the top and bottom. Layout runs once at construction, and the main node gets a
 * back-reference to this container. On dispose it clears the ground node's humanData.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class EducationMainNode: GComponent
	{
		public EducationNode mainNode;
		public GGraph topBarNode;
		public GGraph bottomBarNode;
		public GGraph touchViewNode;
		public const string URL = "ui://i5c3g3lsybvqtadipd";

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

		private void Awake()
		{
			ReloadView();
		}

		private void ReloadView()
		{
			// With the iPhone X flag, the main node takes the height between the two insets. For a
			// root height of 1334, a top inset of 88 and a bottom inset of 68, it gets height 1178
			// at y 88, and the bottom bar sits at y 1266.
			if (GlobalController.Instance.isIPhoneX)
			{
				this.MakeFullScreen();
				mainNode.SetSize(GRoot.inst.width, GRoot.inst.height - ScreenParams.IphoneXTopHeight - ScreenParams.IphoneXBottomHeight);
				mainNode.xy = new UnityEngine.Vector2(0, ScreenParams.IphoneXTopHeight);
				topBarNode.visible = true;
				bottomBarNode.visible = true;
				topBarNode.SetSize(GRoot.inst.width, ScreenParams.IphoneXTopHeight);
				bottomBarNode.SetSize(GRoot.inst.width, ScreenParams.IphoneXBottomHeight);
				topBarNode.xy = new UnityEngine.Vector2(0, 0);
				bottomBarNode.xy = new UnityEngine.Vector2(0, GRoot.inst.height - ScreenParams.IphoneXBottomHeight);
			}
			else
			{
				this.MakeFullScreen();
				mainNode.MakeFullScreen();
				mainNode.xy = new UnityEngine.Vector2(0, 0);
				topBarNode.visible = false;
				bottomBarNode.visible = false;
			}
			// Set on both branches so the main node can reach this container.
			mainNode.educationMainNode = this;
		}

		private void OnDestroy()
		{
			// Runs before base.Dispose, while mainNode and its groundNode are still bound.
			mainNode.groundNode.humanData = null;
		}

		public static EducationMainNode CreateInstance()
		{
			return (EducationMainNode)UIPackage.CreateObject("EducationUI", "EducationMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.mainNode = (EducationNode)this.GetChildAt(0);
			this.topBarNode = (GGraph)this.GetChildAt(1);
			this.bottomBarNode = (GGraph)this.GetChildAt(2);
			this.touchViewNode = (GGraph)this.GetChildAt(3);
		}
	}
}

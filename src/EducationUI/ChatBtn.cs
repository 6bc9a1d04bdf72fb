/*
 * Drives the chat entry button and its red point for alliance chat. The red point starts visible
 * when alliance chat data is non-empty. It turns on when an alliance chat reload arrives while no
 * popup window is on top. A click clears it and opens the chat window. Unlike the combo box
 * buttons, this one needs no EntryComboBox.
 */
using FairyGUI;
using GameLib.NotificationCenter;

namespace EducationUI
{
	public class ChatBtn : FairyGUI.GButton
	{	
		public const string URL = "ui://i5c3g3lsugrjtadisy";

		public GImage bg;
		public GGraph guideTouch;
		public GImage redPoint;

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

		void Awake()
		{
			onClick.Add(ChatBtnEvent);

			NotificationCenter.Default.Register("ReloadAllianceChat", this, delegate(NotificationMessage a)
			{
				// While a window is open the update is skipped, so chat arriving then does not
				// light the red point.
				if (PopupManager.Instance.GetTopWindow() != null) return;

				redPoint.visible = true;
			});

			redPoint.visible = ConfigHandler<ChatDataHandler>.Instance.AllianceChatDatas.Count == 0 ? false : true;
		}

		void OnDestroy()
		{
			NotificationCenter.Default.RemoveRegister("ReloadAllianceChat", this, null);
		}

		void ChatBtnEvent()
		{
			redPoint.visible = false;

			PopupManager.Instance.ShowWindow<ChatWindow>();
		}

		public static ChatBtn CreateInstance()
		{
			return (ChatBtn)UIPackage.CreateObject("EducationUI", "ChatBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (FairyGUI.GImage)this.GetChildAt(1);
			guideTouch = (FairyGUI.GGraph)this.GetChildAt(2);
			redPoint = (FairyGUI.GImage)this.GetChildAt(3);
		}
	}
}

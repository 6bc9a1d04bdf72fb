/*
 * Shows an alliance invitation inside an EmailWindow, with view, accept and reject buttons. reload
 * stores the parent window, alliance id and mail id, then fills the icon and name. The button
 * handlers, registered in ConstructFromResource, read those stored values, so reload must run
 * before any button is pressed.
 */
using System.Collections.Generic;
using FairyGUI;

namespace EmailUI
{
	public class EmailInviteAllianceNode : GComponent
	{
		private EmailWindow _parent;
		private int _allianceId;
		private int _mailId;

		public GButton viewButton;
		public GButton acceptButton;
		public GButton rejectButton;
		public GImage bg;
		public GTextField allianceName;
		public GLoader allianceIcon; 
		public const string URL = "ui://4okvlew2sg6k23";
		public EmailInviteAllianceNode()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			awake();
		}

		void awake()
		{
			acceptButton.onClick.Add(acceptBtnEvent);
			rejectButton.onClick.Add(rejectBtnEvent);
			viewButton.onClick.Add(viewBtnEvent);
		}

		public void reload(EmailWindow window, Dictionary<string, object> data, int mailId)
		{
			// Missing keys give id 0, symbol 0 and a null name.
			int allianceId = DictionaryConvert.intValue(data, "allianceId", 0);
			int symbol = DictionaryConvert.intValue(data, "allianceSymbol", 0);
			string name = DictionaryConvert.stringValue(data, "allianceName", null);

			_parent = window;
			_allianceId = allianceId;
			_mailId = mailId;

			// The icon file name is built from the symbol, so symbol 3 resolves the full path of
			// AllianceIcon3.png.
			string path = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", symbol));
			allianceIcon.icon = path;
			allianceName.text = name;
		}

		/// <summary>
		/// Accepting requests the join, moves the education flow on, deletes the invitation mail
		/// and closes the parent window, in that order.
		/// </summary>
		void acceptBtnEvent()
		{
			DataHandler<AllianceDataHandler>.Instance.JoinAlliance(_allianceId, string.Empty);
			EducationUI.EducationNode.educationNode.GotoAllianceEvent();
			DataHandler<EmailDataHandler>.Instance.webDelMail(_mailId);
			_parent.CloseBtnEvent();
		}

		void rejectBtnEvent()
		{
			string title = Common.LocalizedStringForKey("ARE YOU SURE?");
			string desc = Common.LocalizedStringForKey("REJECT WILL DELET THIS MAIL?");
			// The mail is deleted and the window closed only inside the popup's callback, not when
			// the popup opens.
			CommonUI.AlertSurePopupWindow window = new CommonUI.AlertSurePopupWindow(title, desc, "sure", false, () =>{
				DataHandler<EmailDataHandler>.Instance.webDelMail(_mailId);
				_parent.CloseBtnEvent();
			});

			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		/// <summary>
		/// Viewing opens the alliance window for the stored id and leaves this mail open.
		/// </summary>
		void viewBtnEvent()
		{
			AllianceWindow window = new AllianceWindow(_allianceId);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		public static EmailInviteAllianceNode CreateInstance()
		{
			return (EmailInviteAllianceNode)UIPackage.CreateObject("EmailUI", "EmailInviteAllianceNode");
		}

		override public void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			viewButton = (GButton)GetChildAt(0);
			acceptButton = (GButton)GetChildAt(1);
			rejectButton = (GButton)GetChildAt(2);
			bg = (GImage)GetChildAt(3);
			allianceName = (GTextField)GetChildAt(4);
			allianceIcon = (GLoader)GetChildAt(5);
		}
	}
}

  /*
   * Invite panel that lists invitable friends, filters them by a search prefix, toggles select-all
   * and sends one app request for the chosen friends. ConstructFromResource wires the handlers,
   * loads the friend data and sizes the list. The list's itemRenderer fills each cell and records
   * it in _friendNodeList, which is the only source for select-all and send. Dispose unhooks every
   * handler added in ConstructFromResource, along with the select-all notification.
   */
  using UnityEngine;
  using System.Collections.Generic;
  using FairyGUI;
  using CommonUI;
  using GameLib.NotificationCenter;

namespace FacebookUI
{
	public class FacebookInviteNode : GComponent
	{
		public Controller status;
		public GLabel background;
		public GImage listBg;
		public GButton closeButton;
		public FacebookSearchNode searchNode;
		public GList list;
		public GTextField noFriendsLabel;
		public GRichTextField haveFriendsFoundLabel;
		public GButton sendBtn;

		public const string URL = "ui://5lqhrxircryj0";

		private List<FacebookInvitableFriendData> _friendDataList;
		private List<FacebookInviteCellNode> _friendNodeList;
		private List<FacebookInvitableFriendData> _searchFriendList;

		private bool _isSelectAll = false;
		private bool _isSearchFriend = false;

		/// <summary>
		/// Setting the flag also flips the select-all button's status page between show and hide,
		/// so the two stay in step.
		/// </summary>
		private bool isSelectAll {
			get {
				return _isSelectAll;
			} 
			set {
				_isSelectAll = value;
				searchNode.selectAllBtn.status.selectedPage = _isSelectAll ?
					"show" : "hide";
			}
		}

		public static FacebookInviteNode CreateInstance()
		{
			return (FacebookInviteNode)UIPackage.CreateObject("FacebookUI", "FacebookInviteNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = this.GetControllerAt(0);
			background = (GLabel)this.GetChildAt(0);
			listBg = (GImage)this.GetChildAt(1);
			closeButton = (GButton)this.GetChildAt(2);
			searchNode = (FacebookSearchNode)this.GetChildAt(3);
			list = (GList)this.GetChildAt(4);
			noFriendsLabel = (GTextField)this.GetChildAt(5);
			haveFriendsFoundLabel = (GRichTextField)this.GetChildAt(6);
			sendBtn = (GButton)this.GetChildAt(7);
		}
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			
			searchNode.serchBar.deleteButton.onClick.Add(clearBtnEvent);
			searchNode.serchBar.inputLabel.onChanged.Add (searchEvent);
			searchNode.selectAllBtn.onClick.Add(onSelectAllEvent);
			sendBtn.onClick.Add(onSendEvent);

			TextFormat textFormat = searchNode.serchBar.inputLabel.textFormat;
			if(Common.GetCurrentLanguage() == "fr" || Common.GetCurrentLanguage() == "de") {
				textFormat.size = 60;	
			} else {
				textFormat.size = 100;	
			}
			searchNode.serchBar.inputLabel.textFormat = textFormat;

			_friendDataList = new List<FacebookInvitableFriendData>();
			_friendNodeList = new List<FacebookInviteCellNode>();
			_searchFriendList = new List<FacebookInvitableFriendData>();
			_friendDataList =  DataHandler<FacebookManager>.Instance.GetInvitableFriends(50);

			list.itemRenderer = renderListItem;
			list.numItems = _friendDataList.Count;

			// Chooses the noFriends page when the load returned nothing.
			status.selectedPage = _friendDataList.Count <= 0 ? "noFriends" : "haveFriends";

			// Another part can clear the select-all flag through this notification; only the flag
			// and the button page change, not the cells.
			NotificationCenter.Default.Register ("FacebookInviteChangeSelectAllNotification", this, (NotificationMessage msg) => {
				isSelectAll = false;
			});
		}

		public override void Dispose ()
		{
			_friendDataList.Clear();
			_friendNodeList.Clear();
			_searchFriendList.Clear();
			searchNode.serchBar.deleteButton.onClick.Remove(clearBtnEvent);
			searchNode.serchBar.inputLabel.onChanged.Remove (searchEvent);
			searchNode.selectAllBtn.onClick.Remove(onSelectAllEvent);
			sendBtn.onClick.Remove(onSendEvent);
			NotificationCenter.Default.RemoveRegister("FacebookInviteChangeSelectAllNotification", this, null);
			base.Dispose ();
		}

		private void clearBtnEvent ()
		{
			_isSearchFriend = false;
			searchNode.clearBtnStatus.selectedPage = "hide";
			searchNode.serchBar.inputLabel.text = string.Empty;
			_friendNodeList.Clear();
			// Clearing the search reloads the full friend list, renders it again and then
			// deselects every rendered cell.
			_friendDataList = DataHandler<FacebookManager>.Instance.GetInvitableFriends(50);
			list.numItems = _friendDataList.Count;
			changeSelectAll(false);
		}



		private void onSelectAllEvent ()
		{
			isSelectAll = !isSelectAll;
			changeSelectAll(_isSelectAll);
		}

		void changeSelectAll (bool selectAll)
		{
			searchNode.selectAllBtn.selected = selectAll;
			foreach(FacebookInviteCellNode item in _friendNodeList)
			{
				item.isSelected = selectAll;
			}	

		}

		private void searchEvent ()
		{
			_isSearchFriend = true;
			searchNode.clearBtnStatus.selectedPage = "show";
			string str = searchNode.serchBar.inputLabel.text;
			_searchFriendList.Clear();
			_friendNodeList.Clear();
			// Each keystroke filters the full list, not the previous matches. It keeps friends
			// whose Name starts with the text and who are not yet invited, so an empty text
			// matches every uninvited friend.
			foreach(FacebookInvitableFriendData item in _friendDataList)
			{
				if(item.Name.StartsWith(str) && !item.Invited) {
					_searchFriendList.Add(item);
				}
			}

			status.selectedPage = _searchFriendList.Count <= 0 ? "noFriendsFound" : "haveFriends";
			if(_searchFriendList.Count <= 0) {
				string iconStr = "<img src='ui://CommonUI/NoGlassIcon' width='87' height='119'/>";
				string format = "{0}NO MATCH FRIEND";
				haveFriendsFoundLabel.text = string.Format(format , iconStr);
			}
			list.numItems = _searchFriendList.Count;
		}

		private void onSendEvent ()
		{
			List<string> tokenList = new List<string>();
			// Only cells that are selected and not already invited contribute a token; all tokens
			// go out in one AppRequest.
			foreach(FacebookInviteCellNode item in _friendNodeList)
			{
				if(item.isSelected && !item.FriendData.Invited) {
					tokenList.Add(item.FriendData.Token);
				}
			}	
			DataHandler<FacebookManager>.Instance.AppRequest(Common.LocalizedStringForKey("Invitefriends") , Common.LocalizedStringForKey("Letsplay"), tokenList, null, "invite");
		}

		void renderListItem(int index, GObject obj)
		{
			FacebookInviteCellNode InviteCellNode = obj as FacebookInviteCellNode;
			InviteCellNode.index = index;
			// The render source follows the search flag, so the count given to numItems must come
			// from the same list.
			if(_isSearchFriend) {
				InviteCellNode.reload(_searchFriendList[index], _searchFriendList.Count);
			} else {
				InviteCellNode.reload(_friendDataList[index], _friendDataList.Count);
			}
			// Every render appends the cell, which is why each refill clears _friendNodeList
			// before changing numItems.
			_friendNodeList.Add(InviteCellNode);
		}
	}
}

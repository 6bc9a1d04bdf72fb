/*
 * Builds and drives a scrolling virtual list that shows either the friends screen or one of the
 * alliance screens, chosen by Tab. ReloadList turns the current tab, page and cached handler data
 * into an ordered list of FriendCellDataSource entries, each naming a cell component URL.
 * ListItemProvider hands those URLs to the virtual list, and ListItemRenderer fills each created
 * cell by branching on the same URL. Awake wires the list, starts background fetches and registers
 * for many notifications, most of which just call Reload; OnDestroy, run from Dispose, unregisters
 * them. Button handlers change _editPage or start requests, and every rebuild tries to keep the
 * scroll position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using FairyGUI;
using FairyGUI.Utils;

using GameHTTP;
using User;
using GameEvent;
using GameLib;
using GameLib.NotificationCenter;

namespace EducationUI
{
    /// <summary>
    /// Must be created through CreateInstance or the UI package, so that ConstructFromXML binds the
    /// children and ConstructFromResource runs Awake.
    /// </summary>
    public class MatesNode : GComponent
    {
        private MatesNodeTab _tab;
        /// <summary>
        /// Setting a different tab rebuilds the list with a null page, while assigning the current
        /// value does nothing at all. For the applicants tab it also requests the application
        /// summary; the PlayerSummaryResult handler reloads the application list only while this
        /// tab is active.
        /// </summary>
        public MatesNodeTab Tab
        {
            set
            {
                if (_tab == value) return;
                _tab = value;
                ReloadList(null);
                if (_tab == MatesNodeTab.AllianceApplicants) 
                    DataHandler<AllianceDataHandler>.Instance.MyAllianceData.GetApplicationIdSummary(ActivityIndicatorType.Always);
            }
            get { return _tab; }
        }

        public GList list;
        public GGraph forCode;
        public GGraph mask;
        /// <summary>
        /// Recreated empty each time the friend list page is built. The renderer appends a node
        /// each time it renders a friend cell in normal edit mode, so entries are not
        /// de-duplicated.
        /// </summary>
        public List<PlayerCellNode> friendNodes;
        private List<FriendData> _recommendDatas;
        private List<FriendData> _friendDatas;
        private List<FriendData> _pendingsDatas;
        private List<FriendData> _requestDatas;
        private List<AllianceShopConfig> _allianceShopDatas;
        /// <summary>
        /// Holds either the handler's recommended alliances or the last alliance search result; the
        /// renderer reads it with index - 2.
        /// </summary>
        private AllianceRecommendData[] _recommendArray;
        /// <summary>
        /// One entry per list row in display order; rebuilt by ReloadList and read by index in both
        /// the provider and the renderer.
        /// </summary>
        private List<FriendCellDataSource> _dataSources = new List<FriendCellDataSource> { };
        /// <summary>
        /// Filled only by a non-empty SearchUserResult and cleared only there, so results stay on
        /// the add page across reloads.
        /// </summary>
        private List<FriendData> _searchResult = new List<FriendData> { };
        /// <summary>
        /// Selects which friends page ReloadList builds: MatesAdd, MatesList or MatesRequest.
        /// Reload reuses it.
        /// </summary>
        private string _page = MatesAdd;
        /// <summary>
        /// Either MatesEditNormal or MatesEditRemoving; switched by the remove and complete
        /// buttons.
        /// </summary>
        private string _editPage = MatesEditNormal;
        /// <summary>
        /// True for exactly one rebuild after AllianceSearchNotification, so ReloadList keeps the
        /// search array and skips the scroll clamp; ReloadList resets it at its end.
        /// </summary>
        private bool isSearchAlliance;
        private List<AllianceApplicationData> _applicationDatas;

        public const string URL = "ui://i5c3g3lslp6u3g";

        public const string MatesAdd = "add";
        public const string MatesList = "list";
        public const string MatesRequest = "request";
        public const string MatesEditNormal = "normal";
        public const string MatesEditRemoving = "removing";
        public const string DataStatusInvite = "invite";
        public const string DataStatusFriends = "friends";
        public const string DataStatusPendings = "pendings";
        public const string DataStatusRequests = "requests";
        public const string DataStatusDelete = "delete";
        /// <summary>
        /// Upper limit for the restored scroll position on the alliance activity tab.
        /// </summary>
        public const int DefaultHeight = 660;

        /// <summary>
        /// Scroll position captured before a rebuild and restored after it.
        /// </summary>
        private float _originY;
        private string _searchName;

        /// <summary>
        /// The last rendered create-and-search cell; allianceShopEvent reaches its tab buttons
        /// through it.
        /// </summary>
        private EducationAllianceUI.AllianceCreateAndSearchCellNode _allianceCreateAndSearchCellNode;
        
        public static MatesNode CreateInstance()
        {
            return (MatesNode)UIPackage.CreateObject("EducationUI", "MatesNode");
        }

        /// <summary>
        /// Binds children by position (0 list, 1 and 2 graphs), so reordering children in the
        /// package breaks these casts.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            list = (GList)GetChildAt(0);
            forCode = (GGraph)GetChildAt(1);
            mask = (GGraph)GetChildAt(2);
        }

        /// <summary>
        /// Awake runs after base construction, which in FairyGUI calls ConstructFromXML, so list is
        /// already bound when Awake uses it.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            Awake();
        }

        /// <summary>
        /// Unregisters first, so list and its scroll pane still exist when the scroll listener is
        /// removed.
        /// </summary>
        public override void Dispose()
        {
            OnDestroy();

            base.Dispose();
        }

        /// <summary>
        /// The provider is needed because the list mixes several component types, and the virtual
        /// list asks it for a URL per index. The recommendation fetches started here return later,
        /// and their data is picked up by later Reload calls.
        /// </summary>
        private void Awake()
        {
            list.itemProvider = ListItemProvider;
            list.itemRenderer = ListItemRenderer;
            list.SetVirtual();

            list.scrollPane.onScrollEnd.Add(saveListPosY);

            DataHandler<FriendDataHandler>.Instance.WebRecommendFriend();
            DataHandler<AllianceDataHandler>.Instance.GetRecommendAlliance(false);
            // The player's own alliance (known by id from the login) is fetched in the background.
            if (DataHandler<AllianceDataHandler>.Instance.HadAlliance)
            {
                DataHandler<AllianceDataHandler>.Instance.LoadGetAllianceInfo(DataHandler<AllianceDataHandler>.Instance.AllianceUserData.AllianceId);
            }

            // Builds the list at once from whatever the handlers already hold, so it shows before
            // any fetch returns.
            Reload();

            NotificationCenter.Default.Register("RecommendFriendResult", this, msg =>
            {
                WebSocketMessage wsMsg = msg.UserInfo as WebSocketMessage;

                // Only a success code triggers a rebuild; failures leave the list as it is.
                if (wsMsg.ErrorCode == ServerErrorCode.NoError)
                    Reload();
            });

            NotificationCenter.Default.Register("SearchUserResult", this, msg =>
            {
                Dictionary<string, FriendData> userData = msg.UserInfo as Dictionary<string, FriendData>;

                // A null or empty result shows a not-found alert and keeps the previous results.
                if (userData != null && userData.Count > 0)
                {
                    _searchResult.Clear();
                    // Replaces rather than appends, so only the latest search is listed.
                    _searchResult.AddRange(DictionaryConvert.getValuesList(userData));
                    Reload();
                }
                else
                {
                    CommonUI.SimpleAlertWindow window = new CommonUI.SimpleAlertWindow(Common.LocalizedStringForKey("SEARCH FRIENDS"), Common.LocalizedStringForKey("THE USER NAME DOES NOT EXIST"));
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                }
            });

            NotificationCenter.Default.Register("PlayerVisitResult", this, msg =>
            {
                WebSocketMessage wsMsg = msg.UserInfo as WebSocketMessage;

                // On success opens a visit window and gives it the handler's visit data after
                // showing it; other codes do nothing.
                if (wsMsg.ErrorCode == ServerErrorCode.NoError)
                {
                    VisitWindow visitWindow = new VisitWindow();
                    SingletonData<PopupManager>.Instance.ShowWindow(visitWindow);
                    visitWindow.visitData = DataHandler<UserDataHandler>.Instance.visitData;
                }
                
            });

            NotificationCenter.Default.Register("FriendDataReload", this, msg => Reload());

            NotificationCenter.Default.Register("ConfirmFriendResult", this, msg => Reload());

            NotificationCenter.Default.Register("PendingDataReload", this, msg => Reload());

            NotificationCenter.Default.Register("RequestDataReload", this, msg => Reload());

            NotificationCenter.Default.Register("FriendshipPointLogReload", this, msg => Reload());

            NotificationCenter.Default.Register("AllianceCreateNotification", this, msg => Reload());

            NotificationCenter.Default.Register("AllianceQuitNotification", this, msg => Reload());

            NotificationCenter.Default.Register("AllianceJoinNotification", this, msg => Reload());

            NotificationCenter.Default.Register("AllianceRecommendNotification", this, msg => Reload());

            NotificationCenter.Default.Register("AllianceKickMemberNotification", this, msg => Reload());

            // Stores the search array and sets the flag before Reload, so ReloadList uses this
            // array instead of refetching recommendations.
            NotificationCenter.Default.Register("AllianceSearchNotification", this, msg => {
                _recommendArray = msg.UserInfo as AllianceRecommendData[];
                isSearchAlliance = true;
                Reload();
            });

            NotificationCenter.Default.Register("ReceiveAll", this, msg => Reload());

            NotificationCenter.Default.Register("DonateAll", this, msg => Reload());

            NotificationCenter.Default.Register("PlayerSummaryResult", this, msg => {
                // Only while the applicants tab is open does it refresh the application list, then
                // it rebuilds so the row count matches.
                if(_tab == MatesNodeTab.AllianceApplicants)
                {
                    DataHandler<AllianceDataHandler>.Instance.MyAllianceData.ReloadApplicationList();
                    Reload();
                }
                
            });
            NotificationCenter.Default.Register("AllianceConfirmApplicationNotification", this, msg => Reload());

            NotificationCenter.Default.Register("GetInviteShareLink", this, msg =>
            {
                string firebaseLink = ObjectConvert.toString(msg.UserInfo);
                // A missing link ends silently without opening the share sheet.
                if (firebaseLink == null) { return; }

                ShareUtil.ShareText(Common.LocalizedStringForKey("Invite Friend"), Common.LocalizedStringForKey("Click this link to make friend"), firebaseLink);
            });

            NotificationCenter.Default.Register("InviteFriendJoinAlliance", this, msg => Reload());

            NotificationCenter.Default.Register("UnlockSystemReloadData", this, msg => Reload());

            NotificationCenter.Default.Register("AddFriendResult", this, msg => {
                HTTPMessage httpMsg = msg.UserInfo as HTTPMessage;

                // Success plays a confirmation animation at half the screen height; other codes do
                // nothing here.
                if (httpMsg.ErrorCode == ServerErrorCode.NoError)
                {
                    string content = Common.LocalizedStringForKey("successfully");
                    EducationNode.educationNode.PlayConfirmAni(content, Screen.height / 2f);
                }
            });
        }

        /// <summary>
        /// Each notification name registered in Awake is removed here. Adding a registration in
        /// Awake needs a matching removal line here.
        /// </summary>
        private void OnDestroy()
        {
            list.scrollPane.onScrollEnd.Remove(saveListPosY);
            NotificationCenter.Default.RemoveRegister("RecommendFriendResult", this);
            NotificationCenter.Default.RemoveRegister("AddFriendResult", this);
            NotificationCenter.Default.RemoveRegister("SearchUserResult", this);
            NotificationCenter.Default.RemoveRegister("PlayerVisitResult", this);
            NotificationCenter.Default.RemoveRegister("FriendDataReload", this);
            NotificationCenter.Default.RemoveRegister("PendingDataReload", this);
            NotificationCenter.Default.RemoveRegister("RequestDataReload", this);
            NotificationCenter.Default.RemoveRegister("GetInviteShareLink", this);
            NotificationCenter.Default.RemoveRegister("ConfirmFriendResult", this);
            NotificationCenter.Default.RemoveRegister("AllianceCreateNotification", this);
            NotificationCenter.Default.RemoveRegister("AllianceQuitNotification", this);
            NotificationCenter.Default.RemoveRegister("AllianceJoinNotification", this);
            NotificationCenter.Default.RemoveRegister("AllianceRecommendNotification", this);
            NotificationCenter.Default.RemoveRegister("AllianceSearchNotification", this);
            NotificationCenter.Default.RemoveRegister("PlayerSummaryResult", this);
            NotificationCenter.Default.RemoveRegister("AllianceConfirmApplicationNotification", this);
            NotificationCenter.Default.RemoveRegister("AllianceKickMemberNotification", this);
            NotificationCenter.Default.RemoveRegister("FriendshipPointLogReload", this);
            NotificationCenter.Default.RemoveRegister("ReceiveAll", this);
            NotificationCenter.Default.RemoveRegister("DonateAll", this);
            NotificationCenter.Default.RemoveRegister("InviteFriendJoinAlliance", this);
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this);
        }

        /// <summary>
        /// Rebuilds with the current page, so notifications refresh whichever page is showing.
        /// </summary>
        public void Reload()
        {
            ReloadList(_page);
        }

        /// <summary>
        /// On the Friends tab every build starts and ends with the same two fixed cells, and the
        /// page decides the rows in between; a page matching none of the three gives only those two
        /// cells.
        /// </summary>
        public void ReloadList(string page)
        {
            if (_tab == MatesNodeTab.Friends)
            {
                // The page is stored only on the Friends tab; on alliance tabs the argument is
                // ignored and _page keeps its value.
                _page = page;
                _dataSources.Clear();
                _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsib4t8h"));
                if (_page == MatesAdd)
                {
                    _dataSources.Add(new FriendCellDataSource("ui://gehr1k36qklxc"));
                    _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsp5qatadist"));

                    // The search header and its rows are added only when results exist.
                    if (_searchResult.Count > 0)
                    {
                        _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc97x"));
                        foreach (FriendData data in _searchResult)
                        {
                            _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc97z", MatesNode.DataStatusInvite, data));
                        }
                    }

                    // Cached for addAllBtnEvent, which sends exactly these users.
                    _recommendDatas = DataHandler<FriendDataHandler>.Instance.RecommendDatas;
                    _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc97y"));
                    // An empty recommendation list gets a single placeholder cell instead of rows.
                    if (_recommendDatas.Count > 0)
                    {
                        foreach (FriendData data in _recommendDatas)
                        {
                            _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc97z", MatesNode.DataStatusInvite, data));
                        }
                    }
                    else
                    {
                        _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsoxf1dibw"));
                    }
                }
                else if (_page == MatesList)
                {
                    // Reset here so it only collects friend cells rendered since this build.
                    friendNodes = new List<PlayerCellNode>(); 
                    _friendDatas = DataHandler<FriendDataHandler>.Instance.FriendDatas;
                    _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc988"));
                    if (_friendDatas.Count > 0)
                    {
                        foreach (FriendData data in _friendDatas)
                        {
                            _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc97z", MatesNode.DataStatusFriends, data));
                        }
                    }
                    else
                    {
                        _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsdcx58g"));
                    }
                }
                else if (_page == MatesRequest)
                {
                    // Builds a requests section, then a pendings section, each with a header and
                    // either rows or a placeholder. For example, 2 requests and 0 pendings give
                    // the first cell, a header, 2 rows, a header, a placeholder and the last cell,
                    // 7 entries in all.
                    _requestDatas = DataHandler<FriendDataHandler>.Instance.RequestDatas;
                    _pendingsDatas = DataHandler<FriendDataHandler>.Instance.PendingDatas;
                    
                    _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc989"));
                    if (_requestDatas.Count > 0)
                    {
                        foreach (FriendData data in _requestDatas)
                        {
                            _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc97z", MatesNode.DataStatusRequests, data));
                        }
                    }
                    else
                    {
                        _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc98c"));
                    }
                    
                    _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc98a"));
                    if (_pendingsDatas.Count > 0)
                    {
                        foreach (FriendData data in _pendingsDatas)
                        {
                            _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc97z", MatesNode.DataStatusPendings, data));
                        }
                    }
                    else
                    {
                        _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsidc98d"));
                    }
                }
                _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsnxpeadidf"));
            }
            else
            {
                // Alliance tabs always begin with two fixed cells, so tab-specific rows start at
                // index 2; this is why the renderer subtracts 2.
                _dataSources.Clear();

                _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsib4t8h"));
                _dataSources.Add(new FriendCellDataSource("ui://gehr1k36qklx2"));
                if (!DataHandler<AllianceDataHandler>.Instance.HadAlliance)
                {
                    // Reuses the search array only for the rebuild flagged by the search;
                    // otherwise it reloads the recommendations.
                    if(!isSearchAlliance)
                        _recommendArray = DataHandler<AllianceDataHandler>.Instance.GetAllianceRecommends();
                    // Recommendation rows appear only once the alliance system is unlocked. One
                    // row is added per array element, and the renderer looks up the data.
                    if(DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("alliance", null)) {
                        for(int i = 0; i < _recommendArray.Length; i++)
                        {
                            _dataSources.Add(new FriendCellDataSource("ui://gehr1k36qklx8"));
                        }
                    }
                }
                else
                { 
                    // With an alliance, the tab decides the rows: a single activity cell, one row
                    // per shop config, or, for any other tab, one row per application.
                    if(_tab == MatesNodeTab.AllianceActivity) 
                        _dataSources.Add(new FriendCellDataSource("ui://gehr1k36qklx0"));
                    else if (_tab == MatesNodeTab.AllianceShop)
                    {
                        _allianceShopDatas = DataHandler<AllianceShopDataHandler>.Instance.GetConfigDatasList();
                        // Sorted ascending by Order so row i + 2 shows the i-th entry; for
                        // example, orders 3, 1, 2 become 1, 2, 3.
                        _allianceShopDatas.Sort(delegate (AllianceShopConfig x, AllianceShopConfig y)
                        { //sort the list after get the configs
                            return x.Order.CompareTo(y.Order);
                        });
                        for (int i = 0; i < _allianceShopDatas.Count; i++)
                        {
                            _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsi6g9adilz"));
                        }
                    }
                    else
                    {
                        _applicationDatas = DataHandler<AllianceDataHandler>.Instance.MyAllianceData.getAllianceApplicationDatas();
                        for(int i = 0; i < _applicationDatas.Count; i++)
                        {
                             _dataSources.Add(new FriendCellDataSource("ui://gehr1k36qklx7"));
                        }
                    }
                }
                 _dataSources.Add(new FriendCellDataSource("ui://i5c3g3lsnxpeadidf"));
            }

            _originY = list.scrollPane.posY;
            // On the activity tab, a position beyond 660 is clamped; for example, 900 becomes 660.
            // The clamp is skipped right after a search.
            if (_tab == MatesNodeTab.AllianceActivity && !isSearchAlliance && _originY > DefaultHeight)
                _originY = DefaultHeight;
            list.numItems = 0;
            list.numItems = _dataSources.Count;
            // Restores the saved position without animation.
            list.scrollPane.SetPosY(_originY, false);
            // Clears the search flag, so the next rebuild goes back to the recommendations.
            isSearchAlliance = false;
        }

        /// <summary>
        /// Returns the URL of the entry at index; the virtual list creates that component and
        /// passes it to ListItemRenderer.
        /// </summary>
        private string ListItemProvider(int index)
        {
            FriendCellDataSource _dataSource = ListConvert.objectValue(_dataSources, index);

            return _dataSource.url;
        }

        /// <summary>
        /// Branches on the same URLs that ReloadList stored. Cells whose URL is not listed are left
        /// as created.
        /// </summary>
        private void ListItemRenderer(int index, GObject obj)
        {
            if (_tab == MatesNodeTab.Friends)
            {
                FriendCellDataSource _dataSource = ListConvert.objectValue(_dataSources, index);
                string url = _dataSource.url;

                // One component serves search, recommend, friend, request and pending rows. The
                // stored status picks the cell's page, except that friend rows in removing mode
                // show the delete page.
                if (url == "ui://i5c3g3lsidc97z")
                {
                    PlayerCellNode node = obj as PlayerCellNode;
                    node.FriendData = _dataSource.friendData;
                    if (_dataSource.status == MatesNode.DataStatusFriends)
                    {
                        node.status.selectedPage = _editPage == MatesNode.MatesEditNormal ? MatesNode.DataStatusFriends : MatesNode.DataStatusDelete;
                        if (_editPage == MatesNode.MatesEditNormal)
                        {
                            friendNodes.Add(node);
                        }
                    }
                    else
                    {
                        node.status.selectedPage = _dataSource.status;
                    }
                }
                else if (url == "ui://i5c3g3lsp5qatadist")
                {
                    InviteAndAddNode node = obj as InviteAndAddNode;

                    // Cells are reused, so each handler is removed before it is added; this keeps
                    // one handler per event however often the cell is rendered.
                    node.inviteBtn.onClick.Remove(inviteFriendsBtnEvent);
                    node.inviteBtn.onClick.Add(inviteFriendsBtnEvent);

                    node.addBtn.onClick.Remove(addAllBtnEvent);
                    node.addBtn.onClick.Add(addAllBtnEvent);
                }
                else if (url == "ui://gehr1k36qklxc")
                {
                    EducationAllianceUI.SearchBar node = obj as EducationAllianceUI.SearchBar;

                    node.inputLabel.onChanged.Remove(OnSearchBarChanged);
                    node.searchBtn.onClick.Remove(onSearchBtnEvent);
                    node.deleteButton.onClick.Remove(SearchDeleteBtnEvent);

                    node.inputLabel.onChanged.Add(OnSearchBarChanged);
                    node.searchBtn.onClick.Add(onSearchBtnEvent);
                    node.deleteButton.onClick.Add(SearchDeleteBtnEvent);

                    TextFormat textFormat = node.inputLabel.textFormat;
                    // French and German input text uses size 60, and other languages use 100. The
                    // format is assigned back at the end so the input applies it.
                    if (Common.GetCurrentLanguage() == "fr" || Common.GetCurrentLanguage() == "de")
                    {
                        textFormat.size = 60;
                    }
                    else
                    {
                        textFormat.size = 100;
                    }
                    node.inputLabel.textFormat = textFormat;
                }
                else if (url == "ui://i5c3g3lsidc988")
                {
                    HaveFriends node = obj as HaveFriends;
                    // For example, 3 friends with maxCount 50 fill the localized pattern as 3/50.
                    // _friendDatas is the list set by the list page build.
                    node.titleLabel.text = string.Format(Common.LocalizedStringForKey("HAVE FRIENDS:{0}/{1}"), _friendDatas.Count, DataHandler<FriendDataHandler>.Instance.maxCount);
                    // The claim control is shown only when there is at least one friend.
                    node.claimStatus.selectedPage = _friendDatas.Count > 0 ? "show" : "none";
                    node.status.selectedPage = _editPage;
                    node.removeButton.onClick.Remove(RemoveFriendBtnEvent);
                    node.completeButton.onClick.Remove(CompleteEditBtnEvent);
                    node.removeButton.onClick.Add(RemoveFriendBtnEvent);
                    node.completeButton.onClick.Add(CompleteEditBtnEvent);
                }
                else if (url == "ui://i5c3g3lsib4t8h")
                {
                    MatesListExtraNode node = obj as MatesListExtraNode;
                    node.status.selectedPage = DataStatusFriends;
                }
            }
            else
            {
                FriendCellDataSource _dataSource = ListConvert.objectValue(_dataSources, index);
                string url = _dataSource.url;

                if (url == "ui://gehr1k36qklx2")
                {
                    EducationAllianceUI.AllianceCreateAndSearchCellNode node = obj as EducationAllianceUI.AllianceCreateAndSearchCellNode;
                    // Kept so that allianceShopEvent can reach its tab buttons.
                    _allianceCreateAndSearchCellNode = node;
                    node.reload();
                    // The activity button is selected only on the activity tab.
                    node.allianceTab.activityBtn.selected = _tab == MatesNodeTab.AllianceActivity;
                }
                else if (url == "ui://i5c3g3lsib4t8h")
                {
                    MatesListExtraNode node = obj as MatesListExtraNode;
                    node.status.selectedPage = "alliance";
                }
                else if (url == "ui://gehr1k36qklx8")
                {
                    EducationAllianceUI.AllianceSearchCellNode node = obj as EducationAllianceUI.AllianceSearchCellNode;
                    // Subtracting 2 skips the two leading cells; for example, index 3 shows
                    // _recommendArray[1].
                    node.reload(_recommendArray[index - 2]);
                }
                else if (url == "ui://gehr1k36qklx0") { }
                else if (url == "ui://gehr1k36qklx7")
                {
                    EducationAllianceUI.AllianceProposerCellNode node = obj as EducationAllianceUI.AllianceProposerCellNode;
                    // Same offset as the recommendation rows: index 2 shows the first application.
                    node.reload(_applicationDatas[index - 2 ]);
                }
                else if (url == "ui://i5c3g3lsi6g9adilz") {
                    AllianceShopCellNode node = obj as AllianceShopCellNode;
                    // Same offset: index 2 shows the shop config with the lowest Order after the
                    // sort in ReloadList.
                    node.allianceShopData = _allianceShopDatas[index - 2];
                }
            }
        }
        
        /// <summary>
        /// Keeps the typed text in _searchName for the search button, and shows the delete button
        /// only while there is text.
        /// </summary>
        private void OnSearchBarChanged(EventContext context)
        {
            GTextInput input = context.sender as GTextInput;
            _searchName = input.text;
            EducationAllianceUI.SearchBar sb = input.parent as EducationAllianceUI.SearchBar;
            sb.deleteButton.visible = input.text.Length > 0;
        }

        private void inviteFriendsBtnEvent()
        {
            InviteFriendsWindow invideWindow = new InviteFriendsWindow("friendTab");
            SingletonData<PopupManager>.Instance.ShowWindow(invideWindow);
        }

        /// <summary>
        /// Sends one add request holding every recommended user id. An empty list sends nothing,
        /// and a non-success code is passed to PopupManager.
        /// </summary>
        private void addAllBtnEvent()
        {
            List<int> dataId = new List<int>();
            foreach (FriendData data in _recommendDatas)
            {
                dataId.Add(data.userId);
            }

            if (dataId.Count == 0) return;

            ServerErrorCode errorCode = DataHandler<FriendDataHandler>.Instance.WebAddFriend(dataId);
            if (errorCode != ServerErrorCode.NoError)
                PopupManager.ProcessErrorCode(errorCode, 0, null);

        }

        private void onSearchBtnEvent()
        {
            // A null or empty name sends no request.
            if (string.IsNullOrEmpty(_searchName))
            {
                return;
            }

            DataHandler<FriendDataHandler>.Instance.WebSearchUser(_searchName);
        }

        /// <summary>
        /// Reaches the search bar through the button's parent, hides the delete button and empties
        /// the input.
        /// </summary>
        private void SearchDeleteBtnEvent(EventContext context)
        {
            GButton btn = context.sender as GButton;
            EducationAllianceUI.SearchBar sb = btn.parent as EducationAllianceUI.SearchBar;
            sb.deleteButton.visible = false;
            sb.inputLabel.text = string.Empty;
        }
        /// <summary>
        /// Switches friend rows into delete mode and rebuilds; while in this mode, friendNodes
        /// stays empty after the rebuild.
        /// </summary>
        private void RemoveFriendBtnEvent()
        {
            _editPage = MatesNode.MatesEditRemoving;
            Reload();
        }

        /// <summary>
        /// Returns friend rows to normal mode and rebuilds, so friendNodes fills again as cells
        /// render.
        /// </summary>
        private void CompleteEditBtnEvent()
        {
            _editPage = MatesNode.MatesEditNormal;
            Reload();
        }

        /// <summary>
        /// Runs on scroll end, as registered in Awake; ReloadList still reads the position again
        /// before each rebuild.
        /// </summary>
        private void saveListPosY()
        {
            _originY = list.scrollPane.posY;
        }

        /// <summary>
        /// Needs an alliance-tab header cell to have been rendered first, since only the renderer
        /// sets the field.
        /// </summary>
        public void allianceShopEvent() {
            _allianceCreateAndSearchCellNode.allianceTab.shopBtn.selected = true;
        }
    }

    /// <summary>
    /// One list row: a component URL plus, for player rows, a status and the friend data. Header
    /// and placeholder rows leave both null.
    /// </summary>
    public class FriendCellDataSource
    {
        public string url;
        public string status;
        public FriendData friendData;

        public FriendCellDataSource(string url, string status = null, FriendData friendData = null)
        {
            this.url = url;
            this.status = status;
            this.friendData = friendData;
        }
    }
}

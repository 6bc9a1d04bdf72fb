/*
 * Drives the alliance panel in the education screen: it picks a locked, unlocked or in-alliance
 * page, fills the recommend or search-result header, and wires the search bar, create button and
 * info button. awake binds the click and change handlers, registers the notifications, then calls
 * reload once; onDestroy undoes those bindings when the component is disposed. Search text typed
 * into the bar is kept in a field and sent to the alliance handler when the search button is
 * pressed. The search-result notification and reload both write the typeStatus page, so the last
 * one to run decides what is shown. The no-applicants label is shared with the child tab, and both
 * can toggle it.
 */
namespace EducationAllianceUI
{
    using System.Collections.Generic;
    using UnityEngine;
    using FairyGUI;
    using FairyGUI.Utils;
    using GameLib.NotificationCenter;
    
    public class AllianceCreateAndSearchCellNode : GComponent
    {
        public Controller status;
        public Controller typeStatus;
        public GGraph placeholder;
        public AllianceCreateCellNode allianceCreateButton;
        public SearchBar searchBar;
        public GImage downBg;
        public GTextField typeLabel;
        public GTextField lockLabel;
        public AllianceEnterNode enterNode;
        public AllianceTab allianceTab;
        public GButton infoButton;
        public GGroup allianceGroup;
        public GTextField recommendDes;
        public GTextField noApplicantsLabel;
        public const string URL = "ui://gehr1k36qklx2";

        /// <summary>
        /// Latest text from the search input, kept by onSearchBarChanged and read by
        /// onSearchBtnEvent.
        /// </summary>
        private string _searchName;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            awake();
        }

        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        private void awake()
        {
            this.allianceCreateButton.onClick.Add(this.createAlliance);
            this.infoButton.onClick.Add(this.showMyAlliance);
            this.searchBar.inputAllianceLabel.onChanged.Add(this.onSearchBarChanged);
            this.searchBar.searchBtn.onClick.Add(this.onSearchBtnEvent);
            this.searchBar.deleteButton.onClick.Add(this.searchDeleteBtnEvent);
            // Hands the shared label to the tab, so its applicants button can toggle the same
            // label.
            this.allianceTab.noApplicantsLabel = this.noApplicantsLabel;

            NotificationCenter.Default.Register("AllianceSearchNotification", this, (NotificationMessage msg) =>
            {
                var searchData = msg.UserInfo as AllianceRecommendData[];
                // UserInfo is expected to be an array of recommend data; an empty array selects
                // the "noMatched" page.
                this.typeStatus.selectedPage = searchData.Length > 0 ? "none" : "noMatched";
                this.typeLabel.text = Common.LocalizedStringForKey("Search results");
            });

            NotificationCenter.Default.Register("AllianceGetInfoNotification", this, (NotificationMessage msg) =>
            {
                this.reload();
            });

            NotificationCenter.Default.Register("AllianceCreateNotification", this, (NotificationMessage msg) =>
            {
                this.showMyAlliance();
            });

            NotificationCenter.Default.Register("AllianceModifySettingsNotification", this, (NotificationMessage msg) =>
            {
                this.reload();
            });

            NotificationCenter.Default.Register("AllianceConfirmApplicationNotification", this, (NotificationMessage msg) =>
            {
                this.showNoApplicantsLabel();
            });
            
            // Initial fill runs last, after every handler and registration is in place.
            this.reload();
        }

        private void onDestroy()
        {
            this.allianceCreateButton.onClick.Remove(this.createAlliance);
            this.infoButton.onClick.Remove(this.showMyAlliance);
            this.searchBar.inputAllianceLabel.onChanged.Remove(this.onSearchBarChanged);
            this.searchBar.searchBtn.onClick.Remove(this.onSearchBtnEvent);
            this.searchBar.deleteButton.onClick.Remove(this.searchDeleteBtnEvent);
            NotificationCenter.Default.RemoveRegister("AllianceSearchNotification", this, null);
            NotificationCenter.Default.RemoveRegister("AllianceGetInfoNotification", this, null);
            NotificationCenter.Default.RemoveRegister("AllianceCreateNotification", this, null);
            NotificationCenter.Default.RemoveRegister("AllianceConfirmApplicationNotification", this, null);
            NotificationCenter.Default.RemoveRegister("AllianceModifySettingsNotification", this, null);
        }
        
        public void reload()
        {
            var unlockSystemHandler = DataHandler<UnlockSystemDataHandler>.Instance;
            var isUnlocked = unlockSystemHandler.isSystemUnlocked("alliance");
            // Whichever branch runs overwrites this value, so "unlock" remains only when the
            // system is unlocked and the player has no alliance.
            var statusPage = "unlock";

            if (isUnlocked)
            {
                var allianceHandler = DataHandler<AllianceDataHandler>.Instance;
                if (allianceHandler.HadAlliance)
                {
                    statusPage = "alliance";
                    this.enterNode.reload();
                }
                else
                {
                    var recommend = allianceHandler.GetAllianceRecommends();
                    // With no alliance, an empty recommend list selects "noRecommend" instead of
                    // "none".
                    this.typeStatus.selectedPage = recommend.Length > 0 ? "none" : "noRecommend";
                }

                this.typeLabel.text = Common.LocalizedStringForKey("ALLIANCES RECOMMEND");
                this.showNoApplicantsLabel();
            }
            else
            {
                statusPage = "lock";
            }

            var allianceLevel = unlockSystemHandler.GetUnlockLevel("alliance");
            var allianceExp = unlockSystemHandler.GetUnlockExp("alliance");
            // A nonzero exp requirement uses the exp-and-level text; when it is zero, only the
            // level is shown.
            if (0 != allianceExp)
            {
                this.lockLabel.text = string.Format(Common.LocalizedStringForKey("unlock at exp {0} in Lv.{1}"), ObjectConvert.toMPString(allianceExp), allianceLevel);
            }
            else
            {
                this.lockLabel.text = string.Format(Common.LocalizedStringForKey("UNLOCK AT LV.{0}"), allianceLevel);
            }

            this.status.selectedPage = statusPage;

            var textFormat = this.searchBar.inputAllianceLabel.textFormat;
            // French and German use the smaller 60 size and every other language uses 100;
            // assigning the format back applies the change.
            if (Common.GetCurrentLanguage() == "fr" || Common.GetCurrentLanguage() == "de")
            {
                textFormat.size = 60;
            }
            else
            {
                textFormat.size = 100;
            }
            this.searchBar.inputAllianceLabel.textFormat = textFormat;
        }

        private void createAlliance()
        {
            var window = new AllianceCreateWindow("create");
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }
        
        private void showMyAlliance()
        {
            var window = new AllianceWindow(DataHandler<AllianceDataHandler>.Instance.MyAllianceData.AllianceId);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        private void onSearchBarChanged(EventContext context)
        {
            var textInput = context.sender as GTextInput;
            var searchBar = textInput.parent as SearchBar;
            this._searchName = textInput.text;

            // The clear button shows only while the input holds at least one character.
            searchBar.deleteButton.visible = (textInput.text.Length > 0);
        }

        private void onSearchBtnEvent()
        {
            // Empty or null text sends no search request.
            if(string.IsNullOrEmpty(this._searchName))
            {
                return;
            }
            DataHandler<AllianceDataHandler>.Instance.SearchAlliance(this._searchName);
        }

        private void searchDeleteBtnEvent(EventContext context)
        {
            var button = context.sender as GButton;
            var searchBar = button.parent as SearchBar;

            searchBar.deleteButton.visible = false;
            searchBar.inputAllianceLabel.text = string.Empty;

            // Rebuilds the mates node after the input and clear button are reset.
            EducationUI.EducationNode.educationNode.matesNode.Reload();
        }

        private void showNoApplicantsLabel()
        {
            // The label shows only when the alliance has zero applications.
            this.noApplicantsLabel.visible = DataHandler<AllianceDataHandler>.Instance.MyAllianceData.getAllianceApplicationDatas().Count == 0;
        }

        public static AllianceCreateAndSearchCellNode CreateInstance()
        {
            return (AllianceCreateAndSearchCellNode)UIPackage.CreateObject("EducationAllianceUI", "AllianceCreateAndSearchCellNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            typeStatus = GetControllerAt(1);
            placeholder = (GGraph)GetChildAt(0);
            allianceCreateButton = (AllianceCreateCellNode)GetChildAt(1);
            searchBar = (SearchBar)GetChildAt(2);
            downBg = (GImage)GetChildAt(3);
            typeLabel = (GTextField)GetChildAt(4);
            // Child 5 is not bound; every index must follow the child order in the layout.
            lockLabel = (GTextField)GetChildAt(6);
            enterNode = (AllianceEnterNode)GetChildAt(7);
            allianceTab = (AllianceTab)GetChildAt(8);
            infoButton = (GButton)GetChildAt(9);
            allianceGroup = (GGroup)GetChildAt(10);
            recommendDes = (GTextField)GetChildAt(11);
            noApplicantsLabel = (GTextField)GetChildAt(12);
        }
    }
}

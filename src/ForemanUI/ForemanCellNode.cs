/*
 * Renders one free worker in the assignment list. Setting ForemanData fills the avatar, level,
 * name and skill text, picks the "countdown" or "ready" page from the skill end time, and passes
 * the same data to the embedded cooldown node. The assign button sends an assign request for the
 * current MantoData and this worker; on success the cell stops taking input until an
 * "AssignForemanResult" notification arrives. The improve button opens a promote window for the
 * worker. MantoData must be set before assign is pressed, since the handler reads its id.
 */
using FairyGUI;
using GameLib.NotificationCenter;

namespace ForemanUI
{
    public class ForemanCellNode : GComponent
    {
        public const string URL = "ui://i08k0kn7nb7o5";

        private MantoData _mantoData;

        private ForemanData _foremanData;

        public Controller status;

        public Controller maskStatus;

        public GImage background;

        public GComponent avatar;

        public GTextField nameLabel;

        public GGroup nameGroup;

        public ForemanButtons foremanButtons;

        public GImage activeSkillIcon;

        public GRichTextField activeSkillInfo;

        public GGroup activeSkillGroup;

        public ForemanCdNode cooldownNode;

        /// <summary>
        /// Setting this does not redraw the cell; it is only read when the assign button is
        /// pressed.
        /// </summary>
        public MantoData MantoData
        {
            get { return _mantoData; }
            set
            {
                _mantoData = value;
            }
        }

        public ForemanData ForemanData
        {
            get { return _foremanData; }
            set
            {
                _foremanData = value;
                Reload();
            }
        }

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
            foremanButtons.assignButton.onClick.Add(AssignBtnEvent);
            foremanButtons.improveButton.onClick.Add(improveBtnEvent);
            // The notification re-enables every registered cell that still has a worker, not only
            // the one whose request was sent, undoing the touchable = false set in AssignBtnEvent.
            NotificationCenter.Default.Register("AssignForemanResult", this, (NotificationMessage msg) =>
            {
                if (_foremanData == null)
                {
                    return;
                }
                touchable = true;
            });
        }

        private void OnDestroy()
        {
            _foremanData = null;
            NotificationCenter.Default.RemoveRegister("AssignForemanResult", this);
        }

        private void Reload()
        {
            // Handed over before the null check, so a cleared cell also resets its cooldown node
            // to "ready".
            cooldownNode.foremanData = _foremanData;
            if (_foremanData == null)
            {
                return;
            }

            int now = NTPManger.Instance.time;
            status.selectedPage = _foremanData.EffectTime > now ? "countdown" : "ready";

            CommonUI.ForemanAvatarNode foremanAvatarNode = avatar as CommonUI.ForemanAvatarNode;
            foremanAvatarNode.reload(_foremanData);
            nameLabel.text = _foremanData.GetObjectData.Title.LocalizedString();
            int passiveAbilitySkillCountInMinute = _foremanData.PassiveAbilitySkillCountInMinute;

            // Example: an OreSpeedRate of 2 with 30 passive skills per minute gives the speed
            // line, then a second line with 30 over the localized minutes unit. With 0 per minute,
            // only the speed line is shown.
            string activeSkillInfoTxt = "Mining Speed X{0}".LocalizedFormat(_foremanData.OreSpeedRate);
            if (passiveAbilitySkillCountInMinute != 0)
            {
                activeSkillInfoTxt = activeSkillInfoTxt + "\n" + "idle speed: {0}/{1}".LocalizedFormat(ObjectConvert.toMPString(passiveAbilitySkillCountInMinute), "MINS".LocalizedString());
            }
            activeSkillInfo.text = activeSkillInfoTxt;

            foremanAvatarNode.levelNode.text = ObjectConvert.toString(_foremanData.Level);

            bool shortcutUpgradeCowboyUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("shortcutUpgradeCowboy");
            // Without the shortcut-upgrade unlock the button bar shows only assign; once that
            // system is unlocked, the "none" page is selected.
            foremanButtons.status.selectedPage = shortcutUpgradeCowboyUnlock ? "none" : "onlyAssign";
        }

        private void AssignBtnEvent()
        {
            // Posted before the request, so anything listening for this guide step is notified
            // even when the assign fails.
            NotificationCenter.Default.Post("GuideStepInTouchForemanAssignButtonNotification");
            ServerErrorCode code = DataHandler<ForemanDataHandler>.Instance.WebAssignForeman(_mantoData.id, _foremanData.Id);
            if (code != ServerErrorCode.Success)
            {
                PopupManager.ProcessErrorCode(code);
                return;
            }

            // Blocks further taps after a successful request. Only the "AssignForemanResult"
            // handler turns input back on, which is why the failure path returns before this line.
            touchable = false;
        }

        private void improveBtnEvent()
        {
            CowboyPromoteWindow window = new CowboyPromoteWindow(ForemanData);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        public static ForemanCellNode CreateInstance()
        {
            return (ForemanCellNode)UIPackage.CreateObject("ForemanUI", "ForemanCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            maskStatus = GetControllerAt(1);
            background = (GImage)GetChildAt(0);
            avatar = (GComponent)GetChildAt(1);
            nameLabel = (GTextField)GetChildAt(2);
            nameGroup = (GGroup)GetChildAt(3);
            // The button bar holds the assign and improve buttons plus the status controller that
            // Reload sets. Index 5 has no field.
            foremanButtons = (ForemanButtons)GetChildAt(4);
            activeSkillIcon = (GImage)GetChildAt(6);
            activeSkillInfo = (GRichTextField)GetChildAt(7);
            activeSkillGroup = (GGroup)GetChildAt(8);
            cooldownNode = (ForemanCdNode)GetChildAt(9);
        }
    }
}

/*
 * A button cell for an owned cowboy. Assigning ForemanData picks a logo page from the cowboy's
 * mining and battle-team flags and refreshes the avatar. The promote button opens a promote window
 * for that cowboy. The click handler is added in Awake and removed in Dispose.
 */
using CommonUI;

namespace CowboyPackUI
{
    public class HiredCellNode : FairyGUI.GButton
    {
        public const string URL = "ui://gb6c1bmsdw85p";

        private ForemanData _foremanData;
        /// <summary>
        /// Every assignment triggers Reload; a null value leaves the previous display in place.
        /// </summary>
        public ForemanData ForemanData
        {
            get { return _foremanData; }
            set
            {
                _foremanData = value;
                Reload();
            }
        }

        #region 界面属性
        public FairyGUI.Controller logoStatus;
        public FairyGUI.Controller checkedStatus;
        public FairyGUI.GImage bg;
        public FairyGUI.GImage yellowBg;
        public FairyGUI.GImage checkedBg;
        public FairyGUI.GComponent cowboyNode;
        public TeamLogoNode teamNode;
        public MiningLogoNode miningNode;
        public FairyGUI.GButton promoteBtn;
        #endregion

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
            promoteBtn.onClick.Add(promoteBtnEvent);
        }

        void OnDestroy()
        {
            promoteBtn.onClick.Remove(promoteBtnEvent);

            _foremanData = null;
        }

        /// <summary>
        /// Uses the cowboy held at click time.
        /// </summary>
        void promoteBtnEvent()
        {
            CowboyPromoteWindow window = new CowboyPromoteWindow(_foremanData, null, true);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        void Reload()
        {
            if (_foremanData == null)
            {
                return;
            }

            // The two flags select one of four pages: mining only, team only, both, or neither.
            if (_foremanData.IsInManto && !_foremanData.IsInBattleTeam)
            {
                //矿工
                logoStatus.selectedPage = "mining";
            }
            else if (!_foremanData.IsInManto && _foremanData.IsInBattleTeam)
            {
                //战斗组
                logoStatus.selectedPage = "team";
            }
            else if (_foremanData.IsInManto && _foremanData.IsInBattleTeam)
            {
                //混合
                logoStatus.selectedPage = "miningAndTeam";
            }
            else
            {
                //闲置
                logoStatus.selectedPage = "none";
            }

          
            // The avatar child is expected to be a ForemanAvatarNode, and it receives the same
            // cowboy.
            ForemanAvatarNode avatar = cowboyNode as ForemanAvatarNode;
            avatar.reload(_foremanData);            
        }

        public static HiredCellNode CreateInstance()
        {
            return (HiredCellNode)FairyGUI.UIPackage.CreateObject("CowboyPackUI", "HiredCellNode");
        }

        /// <summary>
        /// Binds by position; logoStatus is controller 0 and checkedStatus is controller 1.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            logoStatus = GetControllerAt(0);
            checkedStatus = GetControllerAt(1);
            bg = (FairyGUI.GImage)(GetChildAt(0));
            yellowBg = (FairyGUI.GImage)(GetChildAt(1));
            checkedBg = (FairyGUI.GImage)(GetChildAt(2));
            cowboyNode = (FairyGUI.GComponent)(GetChildAt(3));
            teamNode = (TeamLogoNode)(GetChildAt(4));
            miningNode = (MiningLogoNode)(GetChildAt(5));
            promoteBtn = (FairyGUI.GButton)(GetChildAt(6));
        }
    }
}

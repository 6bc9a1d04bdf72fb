/*
 * A cell for a cowboy config rather than an owned cowboy. Setting ForemanConfig reloads the avatar
 * with its level display hidden, and clicking the avatar opens a preview window for that config.
 */
using FairyGUI;
using CommonUI;

namespace CowboyPackUI
{
    public class MoreCowboyCellNode : GComponent
    {
        public const string URL = "ui://gb6c1bmsdw85r";

        private ForemanConfig _foremanConfig;
        /// <summary>
        /// Every assignment triggers Reload.
        /// </summary>
        public ForemanConfig ForemanConfig
        {
            get { return _foremanConfig; }
            set
            {
                _foremanConfig = value;
                Reload();
            }
        }

        #region 界面属性
        public GImage bg;
        public GComponent cowboyNode;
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
            cowboyNode.onClick.Add(checkedUnlockedEvent);
        }

        void OnDestroy()
        {
            _foremanConfig = null;
        }

        /// <summary>
        /// The level node is hidden after the avatar reload, so it stays hidden whatever reload
        /// sets.
        /// </summary>
        void Reload()
        {
            ForemanAvatarNode avatar = cowboyNode as ForemanAvatarNode;
            avatar.reload(_foremanConfig);

            avatar.levelNode.visible = false;
        }

        void checkedUnlockedEvent()
        {
            CowboyPreviewWindow window = new CowboyPreviewWindow(_foremanConfig, false);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        public static MoreCowboyCellNode CreateInstance()
        {
            return (MoreCowboyCellNode)UIPackage.CreateObject("CowboyPackUI", "MoreCowboyCellNode");
        }

        /// <summary>
        /// Binds by position: child 0 is the background and child 1 is the avatar, which is
        /// expected to be a ForemanAvatarNode.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)(GetChildAt(0));
            cowboyNode = (GComponent)(GetChildAt(1));
        }
    }
}

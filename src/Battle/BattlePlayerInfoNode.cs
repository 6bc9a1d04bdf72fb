/*
 * Shows one player's avatar, name, level and cup count during a battle, or a stage and chapter
 * caption instead. ConstructFromXML binds the child fields by index, and ConstructFromResource
 * then calls Awake to set the default visibility. Assigning PlayerData fills the labels through
 * Reload. PVEStyle hides the player-facing parts and shows the stage and chapter names from the
 * battle input.
 */
using CommonUI;
using FairyGUI;

namespace Battle
{
    public class BattlePlayerInfoNode : GComponent
    {
        private PlayerData _playerData;

        public Controller status;
        public GImage background;
        public GComponent avatarNode;
        public GComponent cupNode;
        public GTextField leftNameLabel;
        public GTextField leftLevelLabel;
        public GTextField rightNameLabel;
        public GTextField rightLevelLabel;
        public GTextField chapterLabel;
        public GTextField stageLabel;

        public const string URL = "ui://14mji3uqqu6i2k";

        /// <summary>
        /// Every assignment calls Reload, so assigning the same object again still refreshes the
        /// labels.
        /// </summary>
        public PlayerData PlayerData
        {
            get => _playerData;
            set
            {
                _playerData = value;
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
            this.OnDestroy();
            base.Dispose();
        }

        /// <summary>
        /// Sets the default layout: player parts shown, stage and chapter captions hidden. PVEStyle
        /// flips these same six flags the other way.
        /// </summary>
        private void Awake()
        {
            stageLabel.visible = false;
            chapterLabel.visible = false;
            cupNode.visible = true;
            avatarNode.visible = true;
            rightLevelLabel.visible = true;
            rightNameLabel.visible = true;
        }

        private void OnDestroy()
        {
        }

        private void Reload()
        {
            // Assigning null leaves whatever the labels showed before.
            if (_playerData == null)
            {
                return;
            }
            // The avatar child must be an AvatarNode, and the cup child a CupNode, for these casts
            // to give usable objects.
            AvatarNode aNode = avatarNode as AvatarNode;
            aNode.Reload(_playerData, true);
            // The localized "LV.{0}" format gets the user level in place of {0}.
            leftLevelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}", true), _playerData.userLevel);
            leftNameLabel.text = _playerData.userName;

            // The right-hand pair copies the left-hand pair, so both sides carry the same name and
            // level. Which pair is visible depends on Awake and PVEStyle.
            rightLevelLabel.text = leftLevelLabel.text;
            rightNameLabel.text = leftNameLabel.text;

            CupNode cNode = cupNode as CupNode;
            cNode.countLabel.text = ObjectConvert.toString(_playerData.cup, null);
        }

        /// <summary>
        /// Nothing in this class switches the layout back, so a later Reload fills the hidden
        /// player labels but leaves them hidden.
        /// </summary>
        public void PVEStyle(BattleData battleData)
        {
            stageLabel.visible = true;
            chapterLabel.visible = true;
            cupNode.visible = false;
            avatarNode.visible = false;
            rightLevelLabel.visible = false;
            rightNameLabel.visible = false;
            stageLabel.text = battleData.battleInput.stageName;
            chapterLabel.text = battleData.battleInput.chapterName;
        }

        /// <summary>
        /// Create a new BattlePlayerInfoNode
        /// </summary>
        public static BattlePlayerInfoNode CreateInstance()
        {
            return (BattlePlayerInfoNode) UIPackage.CreateObject("Battle", "BattlePlayerInfoNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are fetched by position, so the package's child order must match these
            // indices and types.
            this.status = this.GetControllerAt(0);
            this.background = (GImage) this.GetChildAt(0);
            this.avatarNode = (GComponent) this.GetChildAt(1);
            this.cupNode = (GComponent) this.GetChildAt(2);
            this.leftNameLabel = (GTextField) this.GetChildAt(3);
            this.leftLevelLabel = (GTextField) this.GetChildAt(4);
            this.rightNameLabel = (GTextField) this.GetChildAt(5);
            this.rightLevelLabel = (GTextField) this.GetChildAt(6);
            this.chapterLabel = (GTextField) this.GetChildAt(7);
            this.stageLabel = (GTextField) this.GetChildAt(8);
        }
    }
}

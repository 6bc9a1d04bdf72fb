/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

namespace EducationAllianceUI
{
    using UnityEngine;
    using FairyGUI;
    using FairyGUI.Utils;
    
    
    public class AllianceProposerCellNode : GComponent
    {
        public Controller status;
        public GComponent avatarNode;
        public GTextField applicationLabel;
        public GButton agreeBtn;
        public GButton refuseBtn;
        public GLabel nameNode;
        public GComponent powerNode;
        public const string URL = "ui://gehr1k36qklx7";

        /// <summary>
        /// Application shown by this cell, set by reload and read when a button is pressed.
        /// </summary>
        private AllianceApplicationData _applicationData;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // Runs after the base call, so both buttons are bound before handlers are added.
            Awake();
        }

        private void Awake()
        {
            this.agreeBtn.onClick.Add(this.agreeBtnEvent);
            this.refuseBtn.onClick.Add(this.refuseBtnvent);
        }

        public void reload(AllianceApplicationData data)
        {
            this._applicationData = data;
            var player = DataHandler<UserDataHandler>.Instance.GetPlayerData(data.UserId);

            var nameNode = this.nameNode as CommonUI.CommonNameNode;
            var isFriend = player.isFriend ? "friend" : "none";
            nameNode.reloadView(player.userName, isFriend);

            this.applicationLabel.text = data.Info;

            var avatarNode = this.avatarNode as CommonUI.AvatarNode;
            // The second argument is true only when the player's VIP level is above zero.
            avatarNode.Reload(player, player.vipLevel > 0);

            var powerNode = this.powerNode as CommonUI.CowboyCombatNode;
            powerNode.valueLabel.text = ObjectConvert.toPowerString(player.Power);
            
            var isProcess = DataHandler<AllianceDataHandler>.Instance.hadProcessApplicationAuthority();
            // Graying only changes the look. Clicks still reach applicationEvent, which checks the
            // authority again.
            this.agreeBtn.grayed = isProcess == false;
            this.refuseBtn.grayed = isProcess == false;
        }

        private void agreeBtnEvent()
        {
            this.applicationEvent(AllianceConfirmType.Accept);
        }

        private void refuseBtnvent()
        {
            this.applicationEvent(AllianceConfirmType.Reject);
        }

        private void applicationEvent(AllianceConfirmType type)
        {
            var hadProcess = DataHandler<AllianceDataHandler>.Instance.hadProcessApplicationAuthority();
            if (false == hadProcess)
            {
                // Without authority, a message is shown at half the root height and no request is
                // sent.
                EducationUI.EducationNode.educationNode.PlayConfirmAni(Common.LocalizedStringForKey("Only the leader / co-leader / sheriff can permit or refuse."), this.root.actualHeight / 2);
                return;
            }

            // The same handler serves accept and reject; only the confirm type differs.
            var result = DataHandler<AllianceDataHandler>.Instance.ConfirmAllianceApplication(this._applicationData.UserId, type);
            if(ServerErrorCode.Success != result)
            {
                // Failures become a localized key built from the numeric code, so code 12 looks up
                // "ServerErrorKey12". Success shows nothing here.
                var errorKey = Common.LocalizedStringForKey(string.Format("ServerErrorKey{0}", (int)result));
                EducationUI.EducationNode.educationNode.PlayConfirmAni(errorKey, this.root.actualHeight / 2);
            }
        }

        public static AllianceProposerCellNode CreateInstance()
        {
            return (AllianceProposerCellNode)UIPackage.CreateObject("EducationAllianceUI", "AllianceProposerCellNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            // Children 0, 2 and 3 are not bound; indexes follow the layout order.
            avatarNode = (GComponent)GetChildAt(1);
            applicationLabel = (GTextField)GetChildAt(4);
            agreeBtn = (GButton)GetChildAt(5);
            refuseBtn = (GButton)GetChildAt(6);
            nameNode = (GLabel)GetChildAt(7);
            powerNode = (GComponent)GetChildAt(8);
        }
    }
}

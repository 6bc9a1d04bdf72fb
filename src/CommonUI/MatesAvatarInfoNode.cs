/*
 * Fills a player card with avatar, VIP badge, level and name from one PlayerData.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	public class MatesAvatarInfoNode : GLabel
	{
        public GImage vipIcon;
        public GTextField nameLabel;
        public GTextField levelLabel;
        public AvatarNode avatarNode;
        public const string URL = "ui://qplaitbvmo5gtaar";

        public void Reload(PlayerData playerData)
        {
            // A null player returns early and leaves the card showing whatever it held before.
            if (playerData == null)
            {
                return;
            }

            // The avatar gets true for any positive VIP level.
            this.avatarNode.Reload(playerData, playerData.vipLevel > 0);

            // The VIP badge follows the shown player's VIP level (the local score data for the
            // player himself, as PlayerData.vipLevel gives it).
            this.vipIcon.visible = playerData.vipLevel != 0;

            // The LV.{0} pattern goes through LocalizedStringForKey before the level is filled in.
            this.levelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}"), playerData.userLevel);
            this.nameLabel.text = playerData.userName;
        }

        public static MatesAvatarInfoNode CreateInstance()
        {
            return (MatesAvatarInfoNode)UIPackage.CreateObject("CommonUI", "MatesAvatarInfoNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 is not bound; the indices must match the package layout.
            vipIcon = (GImage)GetChildAt(1);
            nameLabel = (GTextField)GetChildAt(2);
            levelLabel = (GTextField)GetChildAt(3);
            avatarNode = (AvatarNode)GetChildAt(4);
        }
	}
}

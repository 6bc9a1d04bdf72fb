/*
 * Shows a hero's portrait, level and star grade together with its weapon and armor slots. Awake
 * casts the bound children to their concrete node types once. reloadView fills the portrait fields
 * and hands each slot to ReloadView, which shows either the empty "notAdd" page or the item's
 * level, grade and icon.
 */
using FairyGUI;
using UnityEngine;
using CommonUI;

namespace Battle
{
    public class ShowHeroAvatarNode : GComponent
    {
        private ForemanAvatarNode _avatarNode;
        private EquipmentNode _weaponNode;
        private EquipmentNode _armorNode;

        public Controller status;
        public GImage bg;
        public GComponent iconNode;
        public GComponent weaponNode;
        public GComponent armorNode;

        public const string URL = "ui://14mji3uqyqha2v";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            Awake();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        private void Awake()
        {
            // reloadView relies on these as-casts succeeding, which needs the children to really
            // be these node types.
            _avatarNode = iconNode as ForemanAvatarNode;
            _weaponNode = weaponNode as EquipmentNode;
            _armorNode = armorNode as EquipmentNode;
        }

        public void reloadView(HeroInstanceData heroData)
        {
            _avatarNode.avatarIcon.url = heroData.heroIconUrl;
            _avatarNode.levelNode.text = ObjectConvert.toString(heroData.level, null);
            _avatarNode.starNode.reload(heroData.grade);
            ReloadView(heroData.weaponData, _weaponNode);
            ReloadView(heroData.armorData, _armorNode);
        }

        /// <summary>
        /// With null data the slot shows "notAdd". The empty-slot art is chosen by comparing node
        /// with _weaponNode, so any other node gets "armor".
        /// </summary>
        private void ReloadView(IEquipmentData data, EquipmentNode node)
        {
            if (data == null)
            {
                node.status.selectedPage = "notAdd";

                if (node == _weaponNode)
                {
                    node.equipmentStatus.selectedPage = "weapon";
                }
                else
                {
                    node.equipmentStatus.selectedPage = "armor";
                }

                return;
            }

            int tempGrade = data.Grade;
            // An equipped slot switches to the "transition" page before its level, stars and icon
            // are filled.
            node.status.selectedPage = "transition";

            node.levelNode.reload(data.Level);

            StarGradeNode starGradeNode = node.starNode;
          
            starGradeNode.reload(tempGrade);

            // The icon comes from the item config's HeadFGUIUrl.
            node.iconSprite.url = data.Config.HeadFGUIUrl;
        }

        /// <summary>
        /// Create a new ShowHeroAvatarNode
        /// </summary>
        public static ShowHeroAvatarNode CreateInstance()
        {
            return (ShowHeroAvatarNode) UIPackage.CreateObject("Battle", "ShowHeroAvatarNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Bound by child position; the package order must match.
            this.status = this.GetControllerAt(0);
            this.bg = (GImage) this.GetChildAt(0);
            this.iconNode = (GComponent) this.GetChildAt(1);
            this.weaponNode = (GComponent) this.GetChildAt(2);
            this.armorNode = (GComponent) this.GetChildAt(3);
        }
    }
}

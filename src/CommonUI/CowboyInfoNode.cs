/*
 * Fills a foreman card from a plain dictionary: the avatar with its level and star count, then a
 * weapon slot and an armor slot. Equipment entries hold only a config id and a level, and the
 * grade and icon come from the weapon or armor config handlers. An empty dictionary clears the
 * avatar and hides its level and stars.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;

namespace CommonUI
{
    public partial class CowboyInfoNode : GComponent
    {
        public void reload(Dictionary<string, object> foremanDict)
        {
            // Returns early, so the weapon and armor nodes keep whatever they showed before.
            if (DictionaryConvert.isEmpty(foremanDict))
            {
                avatarNode.avatarIcon.url = string.Empty;
                avatarNode.levelNode.visible = false;
                avatarNode.starNode.list.visible = false;
                return;
            }
            
            // Shows the level and stars again in case an earlier empty reload hid them.
            avatarNode.levelNode.visible = true;
            avatarNode.starNode.list.visible = true;
            
            avatarNode.avatarIcon.url = DictionaryConvert.stringValue(foremanDict, "foremanURL");
            avatarNode.levelNode.title = ObjectConvert.toString(DictionaryConvert.intValue(foremanDict, "foremanLevel"));
            // The star list is sized directly by grade; for example, grade 3 makes three items.
            avatarNode.starNode.list.numItems = DictionaryConvert.intValue(foremanDict, "foremanGrade");
            EquipmentNode weaponNode = weaponIconNode;
            // The weapon entry is a nested dictionary, and an empty one marks the slot as empty.
            Dictionary<string, object> weapon = DictionaryConvert.dictionaryValue(foremanDict, "weapon");
            if (!DictionaryConvert.isEmpty(weapon))
            {
                // An equipped slot uses page "transition" and an empty one uses "notAdd".
                weaponNode.status.selectedPage = "transition";
                int weaponConfigID = DictionaryConvert.intValue(weapon, "configId");
                int weaponLevel = DictionaryConvert.intValue(weapon, "level");
                // Only configId and level come from the dictionary; the star count and icon URL
                // come from the weapon config.
                WeaponConfig weaponConfig = DataHandler<WeaponDataHandler>.Instance.GetConfigData(weaponConfigID);

                weaponNode.starNode.list.numItems = weaponConfig.DefaultGrade;
                weaponNode.iconSprite.url = weaponConfig.HeadFGUIUrl;
                weaponNode.levelNode.reload(weaponLevel);
            }
            else
            {
                weaponNode.status.selectedPage = "notAdd";
            }


            EquipmentNode armorNode = armorIconNode;
            // Armor follows the same steps as the weapon, using the armor handler.
            Dictionary<string, object> armor = DictionaryConvert.dictionaryValue(foremanDict, "armor");
            if (!DictionaryConvert.isEmpty(armor))
            {
                armorNode.status.selectedPage = "transition";
                int armorConfigID = DictionaryConvert.intValue(armor, "configId");
                int armorLevel = DictionaryConvert.intValue(armor, "level");
                ArmorConfig armorConfig = DataHandler<ArmorDataHandler>.Instance.GetConfigData(armorConfigID);

                armorNode.starNode.list.numItems = armorConfig.DefaultGrade;
                armorNode.iconSprite.url = armorConfig.HeadFGUIUrl;
                armorNode.levelNode.reload(armorLevel);
            }
            else
            {
                armorNode.status.selectedPage = "notAdd";
            }
        }


        public static CowboyInfoNode CreateInstance()
        {
            return (CowboyInfoNode)UIPackage.CreateObject("CommonUI", "CowboyInfoNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            avatarNode = (ForemanAvatarNode)this.GetChildAt(0);
            weaponIconNode = (EquipmentNode)this.GetChildAt(1);
            armorIconNode = (EquipmentNode)this.GetChildAt(2);
        }
    }
}

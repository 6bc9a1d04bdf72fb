/*
 * Shows a foreman with weapon and armor slots from a dictionary that already holds each item's
 * grade, icon URL and level. CowboyInfoNode, by contrast, looks these values up in config. A null
 * dictionary switches to page "none" and stops. Otherwise the foreman node gets the whole
 * dictionary, and each slot is either filled or marked empty.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;

namespace CommonUI
{
    public partial class ForemanEquipmentNode : GComponent
    {
        public void reloadData(Dictionary<string, object> foremanDict)
        {
            // Only null selects "none"; an empty non-null dictionary still continues with page
            // "haveCowboy".
            status.selectedPage = foremanDict == null ? "none" : "haveCowboy";
            if (foremanDict == null)
                return;

            foremanNode.reload(foremanDict);

            Dictionary<string, object> weaponDict = DictionaryConvert.dictionaryValue(foremanDict, "weapon");
            // Checks only for null, so an empty weapon dictionary still counts as equipped.
            if (weaponDict != null)
            {
                weaponNode.starNode.reload(DictionaryConvert.intValue(weaponDict, "grade"));
                weaponNode.iconSprite.url = DictionaryConvert.stringValue(weaponDict, "iconUrl");
                weaponNode.levelNode.reload(DictionaryConvert.intValue(weaponDict, "level"));
            }
            // An absent weapon leaves the old star, icon and level values in place but switches
            // the slot to page "notAdd".
            weaponNode.status.selectedPage = weaponDict != null ? "normal" : "notAdd";

            Dictionary<string, object> armorDict = DictionaryConvert.dictionaryValue(foremanDict, "armor");
            if (armorDict != null)
            {
                armorNode.starNode.reload(DictionaryConvert.intValue(armorDict, "grade"));
                armorNode.iconSprite.url = DictionaryConvert.stringValue(armorDict, "iconUrl");
                armorNode.levelNode.reload(DictionaryConvert.intValue(armorDict, "level"));
            }
            // Armor uses the same rule: null gives "notAdd", anything else gives "normal".
            armorNode.status.selectedPage = armorDict != null ? "normal" : "notAdd";
        }


        public static ForemanEquipmentNode CreateInstance()
        {
            return (ForemanEquipmentNode)UIPackage.CreateObject("CommonUI", "ForemanEquipmentNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = this.GetControllerAt(0);
            weaponNode = (EquipmentNode)this.GetChildAt(0);
            foremanNode = (ForemanAvatarNode)this.GetChildAt(1);
            armorNode = (EquipmentNode)this.GetChildAt(2);
        }
    }
}

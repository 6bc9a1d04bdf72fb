/*
 * Shows a weapon slot and an armor slot from a result dictionary. Assigning EquipmentData triggers
 * Reload. For each slot, Reload either fills the child node from the configuration found by
 * configId, plus the level, or switches the slot to its empty page. The children bound in
 * ConstructFromXML must exist before data is assigned.
 */
using System.Collections.Generic;
using FairyGUI;
using CommonUI;
using DG.Tweening;
using UnityEngine.UI;

namespace BattleOverUI
{
    public class ForemanEquipmentNode : GComponent
    {
        public const string URL = "ui://0b5tx5ogdjge1o";

        public GImage bg;
        public GComponent armorNode;
        public GComponent weaponNode;

        public static ForemanEquipmentNode CreateInstance()
        {
            return (ForemanEquipmentNode)UIPackage.CreateObject("BattleOverUI", "ForemanEquipmentNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)GetChildAt(0);
            armorNode = (GComponent)GetChildAt(1);
            weaponNode = (GComponent)GetChildAt(2);
        }

        #region Variables
        #region Private Variables
        /// <summary>
        /// Backing dictionary, read for optional weapon and armor sub-dictionaries holding configId
        /// and level.
        /// </summary>
        private Dictionary<string, object> _equipmentData;
        #endregion

        #region Properties
        /// <summary>
        /// The check compares references. Reassigning the same dictionary after changing its
        /// contents does not reload, so call Reload directly in that case; a different instance
        /// always reloads.
        /// </summary>
        public Dictionary<string, object> EquipmentData
        {
            get
            {
                return _equipmentData;
            }
            set
            {
                if (_equipmentData == value)
                {
                    return;
                }
                _equipmentData = value;
                Reload();
            }
        }
        #endregion
        #endregion

        #region Override Methods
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

        #endregion
        #region Private Methods
        private void Awake()
        {
        }

        private void OnDestroy()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The locals shadow the weaponNode and armorNode fields and use as casts, so both children
        /// must be EquipmentNode instances or the first member access throws. An empty or missing
        /// sub-dictionary selects the notAdd page. Otherwise the transition page is selected, the
        /// stars come from the config's DefaultGrade, the icon from HeadFGUIUrl, and the level from
        /// the data.
        /// </summary>
        public void Reload()
        {
            EquipmentNode weaponNode = this.weaponNode as EquipmentNode;
            Dictionary<string, object> weaponDic = DictionaryConvert.dictionaryValue(_equipmentData, "weapon");
            if (!DictionaryConvert.isEmpty(weaponDic))
            {
                weaponNode.status.selectedPage = "transition";
                int designTableIndex = DictionaryConvert.intValue(weaponDic, "configId");
                int level = DictionaryConvert.intValue(weaponDic, "level");

                WeaponConfig config = DataHandler<WeaponDataHandler>.Instance.GetConfigData(designTableIndex);

                StarGradeNode starNode = weaponNode.starNode;
                starNode.reload(config.DefaultGrade);
                weaponNode.iconSprite.url = config.HeadFGUIUrl;
                weaponNode.levelNode.reload(level);
            }
            else
            {
                weaponNode.status.selectedPage = "notAdd";
            }

            // Armor follows the same steps, using ArmorDataHandler.
            EquipmentNode armorNode = this.armorNode as EquipmentNode;
            Dictionary<string, object> armorDic = DictionaryConvert.dictionaryValue(_equipmentData, "armor");
            if (!DictionaryConvert.isEmpty(armorDic))
            {
                armorNode.status.selectedPage = "transition";
                int designTableIndex = DictionaryConvert.intValue(armorDic, "configId");
                int level = DictionaryConvert.intValue(armorDic, "level");

                ArmorConfig config = DataHandler<ArmorDataHandler>.Instance.GetConfigData(designTableIndex);

                StarGradeNode starNode = armorNode.starNode;
                starNode.reload(config.DefaultGrade);
                armorNode.iconSprite.url = config.HeadFGUIUrl;
                armorNode.levelNode.reload(level);
            }
            else
            {
                armorNode.status.selectedPage = "notAdd";
            }
        }

        public void PlayEquipmentCostDurabilityAnimation()
        {
        }

        private void PlayDurabilityAnimation(EquipmentNode node, int durability)
        {
        }

        #endregion
    }
}

/*
 * Shows one required item of a trade: its icon, a type page, and a title of owned count over
 * required count, coloured red when the player has too few. Setting ObjectKeyCount loads the
 * object config and draws everything. The ore and complex reload notifications redraw only the
 * count text, using the cached config.
 */
using UnityEngine;
using System;
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class TradeRequestItem : GLabel
	{
        public const string URL = "ui://i5c3g3lslp6u3n";

        /// <summary>
        /// Assigning it reloads the config and icon; the key must resolve to an object config,
        /// because Reload dereferences the result.
        /// </summary>
        public ObjectKeyCount ObjectKeyCount
        {
            set
            {
                _objectKeyCount = value;
                Reload();
            }
            get
            {
                return _objectKeyCount;
            }
        }

        public Controller typeCtrl;
        public GImage background;
        public GLoader objectIcon;
        public GLoader typeIcon;

        /// <summary>
        /// Null until ObjectKeyCount is first set and again after OnDestroy; ReloadProduct does
        /// nothing while it is null.
        /// </summary>
        private ObjectConfig _objectData;
        private ObjectKeyCount _objectKeyCount;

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
            GameLib.NotificationCenter.NotificationCenter.Default.Register("OreDataReload", this, (msg) =>
            {
                ReloadProduct();
            });

            GameLib.NotificationCenter.NotificationCenter.Default.Register("ComplexDataReload", this, (msg) =>
            {
                ReloadProduct();
            });
        }

        private void OnDestroy()
        {
            _objectData = null;
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("OreDataReload", this, null);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ComplexDataReload", this, null);
        }

        private void Reload()
        {
            // objectIconNode
            _objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_objectKeyCount.Key);
            objectIcon.url = _objectData.FullUrl;

            // The page is chosen by the config's Type string, so the controller's page names must
            // match those type values.
            typeCtrl.selectedPage = _objectData.Type;

            // labelProduct
            ReloadProduct();
        }

        private void ReloadProduct()
        {
            if (_objectData == null)
            {
                return;
            }

            // The inventory is read from the config's numerableInst at redraw time, so a
            // notification can update the count without reloading the config.
            var productInventoryNum = _objectData.numerableInst.count;

            string format;
            // Example: owning 3 against a requirement of 5 picks the red-tagged format, while
            // owning 5 or more picks the plain one; both numbers are formatted with toMPString.
            if (productInventoryNum >= _objectKeyCount.Count)
            {
                format = "{0}/{1}";
            }
            else
            {
                format = "[color=#d6001f]{0}[/color]/{1}";
            }
            this.title = string.Format(format, productInventoryNum.toMPString(), _objectKeyCount.Count.toMPString());
        }

        public static TradeRequestItem CreateInstance()
        {
            return (TradeRequestItem)UIPackage.CreateObject("EducationUI", "TradeRequestItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            typeCtrl = GetControllerAt(0);
            background = (GImage)GetChildAt(0);
            objectIcon = (GLoader)GetChildAt(1);
            typeIcon = (GLoader)GetChildAt(3);
        }
    }
}

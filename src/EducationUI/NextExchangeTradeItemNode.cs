/*
 * Shows one required trade object as an icon, with a controller page chosen by the object's type.
 * Assigning ObjectKeyCount looks up the object config by key, loads its icon and sets the type
 * controller to the config's Type string. Every type that can appear needs a controller page of
 * the same name in the UI package.
 */
using FairyGUI;
using UnityEngine;

namespace EducationUI
{
    public class NextExchangeTradeItemNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsm74padin3";

        public Controller type;
        public GImage background;
        public GLoader objectIcon;
        public GLoader typeIcon;

        private ObjectKeyCount _objectKeyCount;
        public ObjectKeyCount ObjectKeyCount
        {
            get
            {
                return (_objectKeyCount);
            }
            set
            {
                _objectKeyCount = value;
                Reload();
            }
        }

        void Reload()
        {
            ObjectConfig objconfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_objectKeyCount.Key);
            this.objectIcon.url = objconfig.FullUrl;
            // Selects the page by name from the config Type, so the page names must match the type
            // strings.
            this.type.selectedPage = objconfig.Type;
        }

        /// <summary>
        /// Create a new NextExchangeTradeItemNode
        /// </summary>
        /// <returns></returns>
        new public static NextExchangeTradeItemNode CreateInstance()
        {
            return (NextExchangeTradeItemNode)UIPackage.CreateObject("EducationUI", "NextExchangeTradeItemNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.type = GetControllerAt(0);
            this.background = (GImage)this.GetChildAt(0);
            this.objectIcon = (GLoader)this.GetChildAt(1);
            this.typeIcon = (GLoader)this.GetChildAt(2);
        }
    }
}

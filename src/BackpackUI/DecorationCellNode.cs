/*
 * Shows one owned decoration in the backpack list, with load and unload buttons and a "new"
 * marker. Reload takes a DecorationData, shows the marker if its Id is in the "newDecorationList"
 * user default, fills the icon, effect text and name, and picks the controller page from MantoId.
 * The load button hides the marker and opens SetDecorationWindow for the stored data. The unload
 * button asks DecorationDataHandler to remove it with WebRemoveDecoration, passing MantoId and Id.
 * Handlers are added in Awake once the children are bound and removed in Dispose.
 */
using System;
using FairyGUI;
using CommonUI;


namespace BackpackUI
{
    public class DecorationCellNode : GComponent
    {
        /// <summary>
        /// Both button handlers read this, so before the first Reload they work with null.
        /// </summary>
        private DecorationData _decorationInstance;
        public DecorationData decorationInstance
        {
            get
            {
                return _decorationInstance;
            }
        }

        public Controller currentStatus;
        public GImage background;
        public GComponent decorationIconNode;
        public GTextField nameLabel;
        public GButton loadButton;
        public GButton unloadButton;
        public GTextField layerLabel;
        public GImage icon;
        public GComponent decorationInfoNode;
        public GImage newIcon;
        public GTextField produceLabel;
        public const string URL = "ui://kyu0yrzcs21eb2";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // base.ConstructFromResource builds the children and calls ConstructFromXML, so
            // loadButton and unloadButton are already bound when Awake adds handlers.
            Awake();
        }

        public override void Dispose()
        {
            // Handlers come off before base.Dispose tears down the children, while the button
            // fields still refer to live objects.
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            loadButton.onClick.Add(loadEvent);
            unloadButton.onClick.Add(unLoadEvent);
        }

        private void OnDestroy()
        {
            loadButton.onClick.Remove(loadEvent);
            unloadButton.onClick.Remove(unLoadEvent);
        }

        private void loadEvent()
        {
            // Hides the marker at once; Reload recomputes it from the stored list each time it
            // runs.
            newIcon.visible = false;

            SetDecorationWindow window = new SetDecorationWindow(_decorationInstance);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        private void unLoadEvent()
        {
            DecorationDataHandler homeDataHandler = DataHandler<DecorationDataHandler>.Instance;
            homeDataHandler.WebRemoveDecoration(_decorationInstance.MantoId, _decorationInstance.Id);
        }

        public void Reload(DecorationData decorationData)
        {
            newIcon.visible = false;
            // Each stored entry goes through toInt(0) and is compared with the Id; the loop does
            // not stop at the first match, and if the list is absent the marker stays hidden by
            // the reset above.
            var newDecorationList = Common.ObjectFromUserDefaults("newDecorationList") as System.Collections.Generic.List<object>;
            if (!newDecorationList.isNull())
            {
                foreach (var newDecoration in newDecorationList)
                {
                    if (newDecoration.toInt(0) == decorationData.Id)
                    {
                        newIcon.visible = true;
                    }
                }
            }
            _decorationInstance = decorationData;
            var config = _decorationInstance.DecorationConfig;

            DecorationIconNode iconNode = decorationIconNode as DecorationIconNode;
            iconNode.iconSprite.url = config.GetObjectData.FullUrl;

            DecorationInfoNode infoNode = decorationInfoNode as DecorationInfoNode;
            string resultTitle = Common.LocalizedStringForKey("decorationeffectdesc");
            // Example: a ShowSpeedupRate of 5 gives the localized "decorationeffectdesc" text
            // followed by "+ 5".
            infoNode.coinAttribute.countLabel.text = resultTitle + String.Format("+ {0}", decorationData.DecorationConfig.ShowSpeedupRate);

            // 根据状态更改label
            currentStatus.selectedPage = decorationData.MantoId > 0 ? "load" : "unload";
            // A positive MantoId selects page "load" and fills layerLabel, so MantoId 3 formats
            // the localized "layer {0}" with 3. Zero or below selects "unload", and layerLabel
            // keeps its earlier text.
            if (decorationData.MantoId > 0)
            {
                layerLabel.text = String.Format(Common.LocalizedStringForKey("layer {0}"), decorationData.MantoId);
            }
            // The config title is used as a localization key, not shown as it is.
            this.nameLabel.text = Common.LocalizedStringForKey(config.GetObjectData.Title);
        }

        public static DecorationCellNode CreateInstance()
        {
            return (DecorationCellNode)UIPackage.CreateObject("BackpackUI", "DecorationCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller 0 needs pages named "load" and "unload", because Reload selects them by
            // name.
            currentStatus = this.GetControllerAt(0);
            background = (GImage)this.GetChildAt(0);
            decorationIconNode = (GComponent)this.GetChildAt(1);
            nameLabel = (GTextField)this.GetChildAt(2);
            loadButton = (GButton)this.GetChildAt(3);
            unloadButton = (GButton)this.GetChildAt(4);
            layerLabel = (GTextField)this.GetChildAt(5);
            icon = (GImage)this.GetChildAt(6);
            decorationInfoNode = (GComponent)this.GetChildAt(7);
            newIcon = (GImage)this.GetChildAt(8);
            produceLabel = (GTextField)this.GetChildAt(9);
        }
    }
}

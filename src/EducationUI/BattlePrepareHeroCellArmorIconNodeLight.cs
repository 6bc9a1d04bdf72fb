/*
 * Armor slot icon that shows either a sketch placeholder or the armor's icon with its default star
 * grade. SetInstanceId resolves an armor instance through the cached armor data and its config,
 * then hands the config to ReloadView. SetConfigData shows a config directly.
 */
using FairyGUI;
using FairyGUI.Utils;
using CommonUI;
using Stores;
using GameLib;
using GlobalTypeDefine;

namespace EducationUI
{
    public class BattlePrepareHeroCellArmorIconNodeLight : GComponent
    {
        int _instanceId;

        public Controller status;
        public GImage bg;
        public GImage sketchBg;
        public GImage iconSketchSprite;
        public GLoader iconSprite;
        public GComponent starNode;
        public GLabel levelNode;

        public const string URL = "ui://i5c3g3lsjnenadid9";

        /// <summary>
        /// Repeating the current id does nothing. Because the field starts at 0, a first call with
        /// 0 does not select the sketch page.
        /// </summary>
        public void SetInstanceId(int instanceId, bool showName = false)
        {
            if (_instanceId == instanceId)
            {
                return;
            }
            _instanceId = instanceId;
            if (instanceId == 0)
            {
                ReloadNullView();
                return;
            }
            ArmorData armorData = DataHandler<ArmorDataHandler>.Instance.GetCacheData(instanceId);
            if (armorData == null)
            {
                // An id with no cached armor is reset to 0, so a later call with the same id looks
                // it up again.
                _instanceId = 0;
                ReloadNullView();
                return;
            }
            ArmorConfig config = DataHandler<ArmorDataHandler>.Instance.GetConfigData(armorData.ConfigId);
            ReloadView(config, showName);
        }

        void ReloadNullView()
        {
            status.selectedPage = "sketch";
        }

        /// <summary>
        /// A null config shows the sketch page. Otherwise the icon URL comes from the config's
        /// object data and the stars from its default grade, not from an instance.
        /// </summary>
        public void ReloadView(ArmorConfig data, bool showName = false)
        {
            if (data != null)
            {
                status.selectedPage = "normal";
                iconSprite.url = data.GetObjectData.FullUrl;
                StarGradeNode node = starNode as StarGradeNode;
                node.reload(data.DefaultGrade);
            }
            else
            {
                status.selectedPage = "sketch";
            }
        }

        /// <summary>
        /// Shows a config without changing the stored instance id, so a later SetInstanceId with
        /// the previous id still returns early.
        /// </summary>
        public void SetConfigData(ArmorConfig data, bool showName = false)
        {
            ReloadView(data, showName);
        }

        public static BattlePrepareHeroCellArmorIconNodeLight CreateInstance()
        {
            return (BattlePrepareHeroCellArmorIconNodeLight)UIPackage.CreateObject("EducationUI", "BattlePrepareHeroCellArmorIconNodeLight");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Bound by index in the package's child order.
            status = GetControllerAt(0);
            bg = (GImage)GetChildAt(0);
            sketchBg = (GImage)GetChildAt(1);
            iconSketchSprite = (GImage)GetChildAt(2);
            iconSprite = (GLoader)GetChildAt(3);
            starNode = (GComponent)GetChildAt(4);
            levelNode = (GLabel)GetChildAt(5);
        }
    }
}

/*
 * Shows one fuse ingredient as an icon plus a "held/needed" count. Assigning neededObj runs
 * Reload, which looks up the object's config for its icon, desaturates the icon unless isUnlocked
 * is set, and reads the held count from the complex or ore cache depending on the config type. It
 * then asks the object handler whether the one-entry _list is affordable and colours the held
 * count when it is not. _list is created in Awake during ConstructFromResource, so neededObj must
 * be assigned after construction, and isUnlocked before neededObj.
 */
using FairyGUI;
using System.Collections.Generic;

namespace EducationUI
{
    public class FuseNeedCellNode : GLabel
    {
        public const string URL = "ui://i5c3g3lsjjhdadiin";

        public GTextField countLabel;

        /// <summary>
        /// Read only inside Reload, so changing it has no visible effect until neededObj is
        /// assigned again.
        /// </summary>
        public bool isUnlocked;
        private string _coutLabel;
        private ObjectKeyCount _neededObj;

        /// <summary>
        /// Reused one-element list that wraps the requirement for CheckEnough.
        /// </summary>
        private List<ObjectKeyCount> _list;

        public ObjectKeyCount neededObj
        {
            get
            {
                return (_neededObj);
            }
            set
            {
                _neededObj = value;
                Reload();
            }
        }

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

        void Awake()
        {
            _list = new List<ObjectKeyCount>();
        }

        void OnDestroy()
        {
        }

        void Reload()
        {
            // Clear then Add keeps exactly one entry, so CheckEnough judges only this requirement.
            _list.Clear();
            _list.Add(_neededObj);
            ObjectConfig objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_neededObj.Key);
            // Sets this label's own icon; the lock filter below goes on the child named "icon".
            this.icon = objectData.FullUrl;

            GObject icon = GetChild("icon");
            if (isUnlocked)
            {
                icon.filter = null;
            }
            else
            {
                ColorFilter colorFilter = new ColorFilter();
                icon.filter = colorFilter;
                // Saturation is pulled down by 0.8 so locked ingredients look greyed rather than
                // fully grey.
                colorFilter.AdjustSaturation(-0.8f);
            }

            int objectId = objectData.Fid;
            long neededCount = _neededObj.Count;
            long currentHave = 0;
            // Only the "complex" type reads the complex cache; every other type is looked up in
            // the ore cache by the same Fid.
            if (objectData.Type == "complex")
            {
                currentHave = DataHandler<ComplexDataHandler>.Instance.GetCacheData(objectId).count;
            }
            else
            {
                currentHave = DataHandler<OreDataHandler>.Instance.GetCacheData(objectId).count;
            }

            // Sufficiency is decided by the handler, not by comparing currentHave with neededCount
            // here. For example, holding 3 of 5 with a failing check gives the text
            // "[color=#F93400]3[/color]/5".
            ServerErrorCode result = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(_list);
            if (result != ServerErrorCode.NONE)
            {
                countLabel.text = string.Format("[color=#F93400]{0}[/color]/{1}", ObjectConvert.toMPString(currentHave), ObjectConvert.toMPString(neededCount));
            }
            else
            {
                countLabel.text = string.Format("{0}/{1}", ObjectConvert.toMPString(currentHave), ObjectConvert.toMPString(neededCount));
            }
        }

        /// <summary>
        /// Create a new FuseNeedCellNode
        /// </summary>
        /// <returns></returns>
        public static FuseNeedCellNode CreateInstance()
        {
            return (FuseNeedCellNode)UIPackage.CreateObject("EducationUI", "FuseNeedCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            countLabel = (GTextField)this.GetChildAt(1);
        }
    }
}

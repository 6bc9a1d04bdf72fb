/*
 * Renders one manto layer as a button cell. It shows the layer's ore icon, its assigned decoration
 * (a looping spine effect or a static image), the assigned foreman's animation and that foreman's
 * hourly ore rate. Assigning MantoData rebuilds the cell through Reload. A MantoChangeDecoration
 * notification reloads only the cell whose manto id matches the notification's. SetDecorationNode
 * also draws decoration previews straight onto the public child fields, and Reload wipes those
 * previews by resetting the decoration visuals before rebuilding.
 */
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace SetDecorationUI
{
    public class SetDecorationMantoCellNode : GButton
    {
        public const string URL = "ui://69ohh5h67yzp3";

        public GLoader mantoDecoration;
        public GGraph decorationAniGraph;
        public GLoader mantoLayerIcon;
        public GGraph foremanGraph;
        public GGraph placeMask;
        public GTextField decorationTipsLabel;
        public GImage mantoLayerBg;
        public GTextField mantoLayerLabel;
        public GLabel oreBuffNode;
        public GGraph guideTouchNode;

        private DecorationData _decorationData;
        /// <summary>
        /// A plain holder. SetDecorationNode sets it and reads its Id when an assignment is
        /// confirmed.
        /// </summary>
        public DecorationData DecorationData
        {
            get { return _decorationData; }
            set { _decorationData = value; }
        }

        /// <summary>
        /// Public so SetDecorationNode can attach a preview animation; Reload drops the reference
        /// before rebuilding.
        /// </summary>
        public SkeletonAnimation _decorationSa;
        private SkeletonAnimation _foremanSa;
		
        private MantoData _mantoData;
        public MantoData MantoData
        {
            get { return _mantoData; }
            set
            {
                // Every assignment reloads the cell, even when the same object is assigned again.
                _mantoData = value;
                this.Reload();
            }
        }

        public CommonUI.IdleOreNode oreNode;

        public static SetDecorationMantoCellNode CreateInstance()
        {
            return (SetDecorationMantoCellNode)UIPackage.CreateObject("SetDecorationUI", "SetDecorationMantoCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            mantoDecoration = (GLoader)this.GetChildAt(3);
            decorationAniGraph = (GGraph)this.GetChildAt(4);
            mantoLayerIcon = (GLoader)this.GetChildAt(5);
            foremanGraph = (GGraph)this.GetChildAt(6);
            placeMask = (GGraph)this.GetChildAt(7);
            decorationTipsLabel = (GTextField)this.GetChildAt(8);
            mantoLayerBg = (GImage)this.GetChildAt(9);
            mantoLayerLabel = (GTextField)this.GetChildAt(10);
            oreBuffNode = (GLabel)this.GetChildAt(12);
            guideTouchNode = (GGraph)this.GetChildAt(13);
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this.Awake();
        }

        private void Awake()
        {
            oreNode = this.oreBuffNode as CommonUI.IdleOreNode;

            // 监听更换装饰的信息
            NotificationCenter.Default.Register(Constant.Notification.MantoChangeDecoration, this, (NotificationMessage msg) => {
                // The notification can arrive after the cell's display object is gone or disposed,
                // and it is skipped in that case.
                if (this.displayObject == null || this.displayObject.isDisposed)
                {
                    return;
                }
                MantoData data = msg.UserInfo as MantoData;
                // Only the cell showing the manto with the same id reloads; every other cell
                // ignores the message.
                if (this.MantoData != null && data.id == this.MantoData.id)
                {
                    this.Reload();

                }
            });
        }

        internal void Reload()
        {
            if (this._mantoData == null)
            {
                return;
            }

            // Decoration visuals are reset first, so a reused cell or a cancelled preview shows no
            // stale decoration.
            this.mantoDecoration.url = null;
            this._decorationSa = null;
            this.decorationAniGraph.visible = false;
            this.decorationTipsLabel.visible = true;

            OreData oreData = this._mantoData.productOreData;
            if (oreData != null)
            {
                // The layer icon comes from the producing ore's config. Without a producing ore, a
                // fixed default icon is used.
                OreConfig oreConfig = DataHandler<OreDataHandler>.Instance.GetConfigData(oreData.id);
                mantoLayerIcon.url = oreConfig.LayerUrl;
            }
            else
            {
                mantoLayerIcon.url = "ui://OreIconUI/MantoLayerIcon0";
            }

            // 未使用
            this.placeMask.visible = (_mantoData.decorationId == 0);

            // A decorationId of 0 means no decoration. The mask and the tips label stay visible,
            // and no decoration image or animation is shown.
            if (_mantoData.decorationId != 0)
            {
                // 提示的文字隐藏
                this.decorationTipsLabel.visible = false;

                DecorationData data = DataHandler<DecorationDataHandler>.Instance.GetCacheData(_mantoData.decorationId);
                DecorationConfig decorationConfig = data.DecorationConfig;

                // Decorations with an effect get a looping spine animation named after the config
                // id; for example, id 7 loads eft_dec_7 and loops dec1 on track 0. Other
                // decorations show a static background image instead.
                if (decorationConfig.HasEft == true)
                {
                    this.decorationAniGraph.visible = true;

                    string aniName = string.Format("eft_dec_{0}", decorationConfig.Id);
                    this._decorationSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(aniName, 2, decorationAniGraph);
                    this._decorationSa.setAnimationForTrack(0, "dec1", true, 0);
                }
                else
                {
                    this.mantoDecoration.url = decorationConfig.BackGroundUrl;
                }
            }

            // 刷新背景图
            if (_mantoData.oreLine != 0)
            {
                // The ore art is found through a chain of lookups: the production line config,
                // then its object config, then the ore config keyed by the object's Fid. Its drop
                // image becomes both the button icon and the ore node icon.
                ProductLineConfig productLineConfig = DataHandler<ProductLineDataHandler>.Instance.GetConfigData(_mantoData.oreLine);
                ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(productLineConfig.ObjectKey);
                OreConfig oreConfig = DataHandler<OreDataHandler>.Instance.GetConfigData(objectConfig.Fid);
                this.icon = oreConfig.DropUrl;
                this.oreNode.oreIcon.url = oreConfig.DropUrl;
            }

            ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(_mantoData.id);
            // The ore rate node shows only when a foreman is assigned to this manto.
            this.oreNode.visible = !foremanData.isNull();
            if (foremanData.isNull() == false)
            {
                // The animation name is built from the foreman's config id; for example, 12 gives
                // Foreman12.
                string aniName = "Foreman" + foremanData.ConfigId;
                _foremanSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(aniName, 2, foremanGraph);
                _foremanSa.setAnimation("watch_hold1", true, 0);

                if (_mantoData.decorationId != 0)
                {
                    DecorationData decData = DataHandler<DecorationDataHandler>.Instance.GetCacheData(_mantoData.decorationId);
                    // With a decoration, the hourly count is scaled by OreSpeedRate; for example,
                    // 120 per hour at a rate of 1.5 gives 180 before formatting. ShowSpeedupRate
                    // is then appended in yellow.
                    float value = foremanData.ActiveAbilitySkillCountInHour * decData.DecorationConfig.OreSpeedRate;
                    oreNode.title = string.Format("{0}/{1} [color=#FFFF00]+{2}[/color]", value.toMPString(), Common.LocalizedStringForKey("H"), decData.DecorationConfig.ShowSpeedupRate);
                }
                else
                {
                    int value = foremanData != null ? foremanData.ActiveAbilitySkillCountInHour : 0;
                    oreNode.title = string.Format("{0}/{1}", value.toMPString(), Common.LocalizedStringForKey("H"));
                }
            }

            // The layer label shows the manto's id.
            this.mantoLayerLabel.text = _mantoData.id.toString();
        }

        /// <summary>
        /// Called after a successful assignment to clear the preview state and the button
        /// selection.
        /// </summary>
        public void afterConfirm()
        { 
            this.decorationTipsLabel.visible = false;
            this.placeMask.visible = false;
            this.selected = false;
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        /// <summary>
        /// Removes the MantoChangeDecoration registration made in Awake; Dispose calls this before
        /// the base disposal.
        /// </summary>
        private void OnDestroy()
        {
            // 去掉监听
            NotificationCenter.Default.RemoveRegister(Constant.Notification.MantoChangeDecoration, this);
        }
    }
}

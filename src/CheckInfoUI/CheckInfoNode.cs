/*
 * Fills a detail panel for one item key with a title, a description, an info icon and, for
 * resources, a reward cell with a count. The config fetched from ObjectDataHandler decides the
 * description. Weapons and armor get fixed localized texts, cowboy pieces take their text from
 * CowboyPieceDataHandler, and speed-up props format their description with a rate and an effect
 * time. The two-argument reload always selects the "other" page, while the one-argument reload
 * selects "resources" only for resource items.
 */
using FairyGUI;
using UnityEngine;

namespace CheckInfoUI {
    public class CheckInfoNode : GComponent {
        
        public Controller type;
        public GImage Bg;
        public GImage PieceBg;
        public GTextField title;
        public GTextField descLabel;
        public GComponent infoIcon;
        public GImage resourceBg;
        public GComponent rewardIcon;
        public GTextField rewardCount;
        public GGroup resourceGroup;
        
        public const string URL = "ui://gqlcu86wqklx0";

        /// <summary>
        /// Set by the two-argument reload and read by both overloads when they pass flags to child
        /// nodes; it stays null until that overload has run.
        /// </summary>
        string _type;

        public CheckInfoNode() {}
        
        public override void ConstructFromResource() {
            base.ConstructFromResource();
            Awake();
        }
        
        public override void Dispose() {
            OnDestroy();
            base.Dispose();
        }
        
        private void Awake() {
            // Hides the info icon's plain background and shows its weapon background once at
            // construction; reload does not change either.
            CommonUI.CommonInfoNode node = this.infoIcon as CommonUI.CommonInfoNode;
            node.Bg.visible = false;
            node.weaponBg.visible = true;
        }
        
        private void OnDestroy() {
        }
        
        public void reload(ObjectKeyCount data, string type) {
            _type = type;
            ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(data.Key);
            string showTitle = Common.LocalizedStringForKey(config.Title);
            this.title.text = Common.LocalizedStringForKey(showTitle);
            
            CommonUI.CommonInfoNode node = this.infoIcon as CommonUI.CommonInfoNode;
            // The flag is true only when the type argument is exactly an empty string.
            node.Reload(data, (_type == string.Empty));
            this.type.selectedPage = "other";
            
            // Default description from the config. The branches below replace it for weapon,
            // armor, cowboyPiece and speedUpProps, while resource and any other type keep it.
            this.descLabel.text = Common.LocalizedStringForKey(config.Desc);
            
            if (config.Type == "weapon") {
                this.descLabel.text = Common.LocalizedStringForKey("Add cowboy’s attack");
            } else if (config.Type == "armor") {
                this.descLabel.text = Common.LocalizedStringForKey("Add cowboy’s health");
            } else if (config.Type == "resource") {
                CommonUI.CommonRewardCellNode rewardIcon = this.rewardIcon as CommonUI.CommonRewardCellNode;
                rewardIcon.reload(data, (_type == null));
            } else if (config.Type == "cowboyPiece") {
                CowboyPieceData pieceData = DataHandler<CowboyPieceDataHandler>.Instance.GetCacheData(config.Fid);
                this.descLabel.text = pieceData.ShowDesc;
            } else if (config.Type == "speedUpProps") {
                SpeedUpPropsConfig speedUpPropsData = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheConfig(config.Fid);
                // The localized description is a format string: placeholder 0 receives ShowRate
                // and placeholder 1 receives EffectTime.
                this.descLabel.text = string.Format(Common.LocalizedStringForKey(config.Desc), speedUpPropsData.ShowRate, speedUpPropsData.EffectTime);
            }
        }
        
        public void reload(ObjectKeyCount objectKeyCount) {
            CommonUI.CommonInfoNode node = this.infoIcon as CommonUI.CommonInfoNode;
            // Always passes true as the flag, unlike the two-argument overload.
            node.Reload(objectKeyCount, true);
            
            ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
            if (config.Type == "resource") {
                this.type.selectedPage = "resources";
                this.descLabel.text = Common.LocalizedStringForKey(config.Desc);
                
                CommonUI.CommonRewardCellNode rewardIcon = this.rewardIcon as CommonUI.CommonRewardCellNode;
                // This overload does not set _type, so the flag reflects the last two-argument
                // reload, or is true if none has run.
                rewardIcon.reload(objectKeyCount, (_type == null));
                // The count is drawn with an "X" prefix followed by its toMPString form.
                this.rewardCount.text = string.Format("X{0}", objectKeyCount.Count.toMPString());
            } else if (config.Type == "speedUpProps") {
                SpeedUpPropsConfig speedUpPropsData = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheConfig(config.Fid);
                this.descLabel.text = string.Format(Common.LocalizedStringForKey(config.Desc), speedUpPropsData.ShowRate, speedUpPropsData.EffectTime);
            }
        }
                
        public static CheckInfoNode CreateInstance() {
            return (CheckInfoNode)UIPackage.CreateObject("CheckInfoUI", "CheckInfoNode");
        }
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            type = this.GetControllerAt(0);
            Bg = (GImage)this.GetChildAt(0);
            PieceBg = (GImage)this.GetChildAt(1);
            title = (GTextField)this.GetChildAt(2);
            // Indices 3 and 4 are not bound; every index used must match the package layout order.
            descLabel = (GTextField)this.GetChildAt(5);
            infoIcon = (GComponent)this.GetChildAt(6);
            resourceBg = (GImage)this.GetChildAt(7);
            rewardIcon = (GComponent)this.GetChildAt(8);
            rewardCount = (GTextField)this.GetChildAt(9);
            resourceGroup = (GGroup)this.GetChildAt(10);
        }
    }
}

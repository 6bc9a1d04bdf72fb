/*
 * Renders one reward or item icon and opens an info popup when tapped. reload looks up the
 * object's config, selects a controller page by its type, and fills type-specific sub-nodes. These
 * are a foreman avatar, star grades for food, cowboy pieces, armor and weapons, a package grade
 * badge, or a speed-up prop icon. For every type except foreman it then sets the icon URL. The key
 * and flag passed to reload are kept so the click handler can build the popup.
 */
using FairyGUI;
using FairyGUI.Utils;
using System;



namespace CommonUI
{
    public partial class CommonRewardCellNode : GComponent
    {
        /// <summary>
        /// Picks the icon variant for resources with Fid 1 or 2, and decides whether the popup gets
        /// the "isFull" parameter.
        /// </summary>
        private bool _isNoABag;
        /// <summary>
        /// Null until the first reload, so a click before then does nothing.
        /// </summary>
        private ObjectKeyCount _reward;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        private void awake()
        {
            onClick.Add(checkInfoEvent);
        }

        public void reload(ObjectKeyCount keyCount, bool isNoABag = false)
        {
            _isNoABag = isNoABag;
            _reward = keyCount;
            ObjectConfig oc = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
            // Set from the object type first; the food branch then replaces it with a
            // food-specific page.
            type.selectedPage = oc.Type;
            if (oc.Type == "foreman")
            {
                ForemanConfig config = DataHandler<ForemanDataHandler>.Instance.GetConfigData(oc.Fid);
                foremanNode.reload(config);
            }
            else
            {
                // Prefers the show URL and falls back to the plain URL when the show URL is null.
                string path = oc.FullShowUrl != null ? oc.FullShowUrl : oc.FullUrl;

                if (oc.Type == "food")
                {
                    var config = DataHandler<FoodDataHandler>.Instance.GetConfigData(oc.Fid);
                    // A food config type other than grade, level, skill or tier leaves the page at
                    // "none".
                    string ps = "none";
                    if (config.Type == "grade")
                    {
                        starNode.reload(config.Grade);
                        ps = "foodGrade";
                    }
                    else if (config.Type == "level")
                    {
                        ps = "foodExp";
                    }
                    else if (config.Type == "skill")
                    {
                        ps = "foodSkill";
                    }
                    else if (config.Type == "tier")
                    {
                        // Tier foods share the skill page.
                        ps = "foodSkill";
                    }
                    type.selectedPage = ps;
                }
                else if (oc.Type == "cowboyPiece")
                {
                    var config = DataHandler<CowboyPieceDataHandler>.Instance.GetCacheConfig(oc.Fid);
                    starNode.reload(config.ShowGrade);
                }
                else if (oc.Type == "armor")
                {
                    var config = DataHandler<ArmorDataHandler>.Instance.GetConfigData(oc.Fid);
                    starNode.reload(config.DefaultGrade);
                }
                else if (oc.Type == "weapon")
                {
                    var config = DataHandler<WeaponDataHandler>.Instance.GetConfigData(oc.Fid);
                    starNode.reload(config.DefaultGrade);
                }
                else if (oc.Type == "cowboyPackage")
                {
                    var config = DataHandler<CowboyPackageDataHandler>.Instance.GetConfigData(oc.Fid);
                    // A minimum grade of 3 or more shows the senior badge. For example, MinGrade 2
                    // gives "junior" and MinGrade 3 gives "senior".
                    packStarNode.type.selectedPage = config.MinGrade >= 3 ? "senior" : "junior";
                }
                else if (oc.Type == "resource")
                {
                    if(oc.Fid ==2 || oc.Fid ==1)
                    {
                        // For these two resource ids the flag decides the icon: true gives the
                        // plain URL and false the show URL, overriding the usual preference.
                        path = isNoABag ? oc.FullUrl : oc.FullShowUrl;
                    }

                }
                else if (oc.Type == "speedUpProps")
                {
                    SpeedUpPropsIconNode sp = speedUpPropsNode;
                    // The prop icon node receives the whole object config.
                    sp.Config = oc;
                }

                // Foreman items never reach this line, so their iconSprite keeps its previous URL.
                iconSprite.url = path;
            }
        }

        private void checkInfoEvent()
        {
            if (_reward == null)
                return;

            // The popup gets "isFull" unless the last reload passed isNoABag true.
            string param = string.Empty;
            if (!_isNoABag)
            {
                param = "isFull";
            }
            CheckInfoWindow checkInfoWindow = new CheckInfoWindow(_reward.ObjectConfig, param);
            SingletonData<PopupManager>.Instance.ShowWindow(checkInfoWindow);
        }

        public static CommonRewardCellNode CreateInstance()
        {
            return (CommonRewardCellNode)UIPackage.CreateObject("CommonUI", "CommonRewardCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            type = this.GetControllerAt(0);
            foremanNode = (ForemanAvatarNode)this.GetChildAt(0);
            speedUpPropsNode = (SpeedUpPropsIconNode)this.GetChildAt(1);
            iconSprite = (GLoader)this.GetChildAt(2);
            starNode = (StarGradeNode)this.GetChildAt(3);
            packStarNode = (CowboyPackGradeNode)this.GetChildAt(4);
            
        }
    }
}

/*
 * Shows a single reward: its icon, title and count and, depending on the object type, a star
 * grade, a junior or senior package frame, or a speed-up prop icon, plus an optional looping spine
 * effect behind and in front of it. reload looks up the object's config, branches first on the key
 * "levelUpTicket" and then on the config Type. ConstructFromXML must already have bound the
 * children by position. Effects created by reload are tracked in _downSa and _upSa so that the
 * next reload, or Dispose, can remove them.
 */
using CommonUI;
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using Spine.Unity;
using System;
using UnityEngine;

namespace EducationUI
{
    public class LevelRewardNode : GComponent
    {
        SkeletonAnimation _downSa;
        SkeletonAnimation _upSa;
        public Controller page;
        public Controller type;
        public GImage background;
        public GGraph downGraph;
        public GLoader icon;
        public GLabel speedUpPropsNode;
        public GTextField rewardCountLabel;
        public GTextField rewardTitle;
        public GComponent gradeNode;
        public GComponent foremanAvatarNode;
        public GGraph upGraph;
        public GGroup seniorGroup;
        public GGroup juniorGroup;
        public const string URL = "ui://i5c3g3lsmwesadiiy";

        public void reload(ObjectKeyCount objectKeyCount, bool isNoABag = false, bool isShowEffect = true)
        {
            ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);

            // Hidden by default so that only the speedUpProps branch shows it.
            speedUpPropsNode.visible = false;
            // The level-up ticket always shows no stars and no type frame. Its label reads the
            // localized MAX, with "+" and the formatted count appended when the count is nonzero.
            if (objectKeyCount.Key == "levelUpTicket")
            {
                (gradeNode as StarGradeNode).list.numItems = 0;
                type.selectedPage = "none";
                // The show image is preferred, with the plain image used when it is null.
                if (objectConfig.FullShowUrl != null)
                {
                    icon.url = objectConfig.FullShowUrl;
                }
                else
                {
                    icon.url = objectConfig.FullUrl;
                }
                rewardTitle.text = Common.LocalizedStringForKey(objectConfig.Title);
                if (objectKeyCount.Count == 0)
                {
                    rewardCountLabel.text = Common.LocalizedStringForKey("MAX");
                }
                else
                {
                    rewardCountLabel.text = string.Format("{0} +{1}", Common.LocalizedStringForKey("MAX"), ObjectConvert.toMPString(objectKeyCount.Count));
                }
            }
            else
            {

                if (objectConfig.FullShowUrl != null)
                {
                    icon.url = objectConfig.FullShowUrl;
                }
                else
                {
                    icon.url = objectConfig.FullUrl;
                }
                rewardTitle.text = Common.LocalizedStringForKey(objectConfig.Title);
                rewardCountLabel.text = string.Format("X{0}", ObjectConvert.toMPString(objectKeyCount.Count));

                StarGradeNode gradeList = gradeNode as StarGradeNode;
                // Stars are reset first so only the cowboyPiece branch can show any.
                gradeList.list.numItems = 0;
                if (objectConfig.Type == "cowboyPackage")
                {
                    // Fid 2 selects the junior frame and any other Fid the senior one.
                    type.selectedPage = objectConfig.Fid == 2 ? "junior" : "senior";
                }
                else
                {
                    type.selectedPage = "none";
                    if (objectConfig.Type == "cowboyPiece")
                    {
                        CowboyPieceConfig cowboyPiece = DataHandler<CowboyPieceDataHandler>.Instance.GetCacheConfig(objectConfig.Fid);
                        // A missing piece config leaves zero stars and the object's own title.
                        if (cowboyPiece != null)
                        {
                            gradeList.list.numItems = cowboyPiece.ShowGrade;
                            rewardTitle.text = Common.LocalizedStringForKey(cowboyPiece.ShowName);
                        }
                    }
                    else if (objectConfig.Type == "speedUpProps")
                    {
                        speedUpPropsNode.visible = true;
                        // The loader image is cleared so only the prop node's icon is visible.
                        icon.url = null;
                        SpeedUpPropsIconNode prop = speedUpPropsNode as SpeedUpPropsIconNode;
                        prop.Config = objectConfig;
                    }
                }
                // Runs after the branches above. For resource types with Fid 1 or 2, it replaces
                // the icon with the plain image when isNoABag is true and with the show image
                // otherwise.
                if (objectConfig.Type == "resource")
                {
                    if (objectConfig.Fid == 2 || objectConfig.Fid == 1)
                    {
                        icon.url = isNoABag ? objectConfig.FullUrl : objectConfig.FullShowUrl;
                    }
                }
            }
            if (isShowEffect)
            {
                // Skeletons from an earlier call are removed before new ones are created.
                RemoveSkeletons();
                // Both layers use the same skeleton asset at half scale, looping "down2" behind
                // the icon and "up" in front of it.
                _downSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1, downGraph);
                downGraph.SetScale(0.5f, 0.5f);
                _upSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1, upGraph);
                upGraph.SetScale(0.5f, 0.5f);
                _downSa.setAnimation("down2", true);
                _upSa.setAnimation("up", true);
            }
        }

        public override void Dispose()
        {
            RemoveSkeletons();
            base.Dispose();
        }

        /// <summary>
        /// Removes each effect graph from its parent and drops the reference; an effect that is
        /// already null is skipped, so repeated calls do nothing extra.
        /// </summary>
        private void RemoveSkeletons()
        {
            if (_downSa != null)
            {
                FairyGUI.FairyGUIChild.removeFromParent(_downSa.graph, true);
                _downSa = null;
            }
            if (_upSa != null)
            {
                FairyGUI.FairyGUIChild.removeFromParent(_upSa.graph, true);
                _upSa = null;
            }
        }

        public static LevelRewardNode CreateInstance()
        {
            return (LevelRewardNode)UIPackage.CreateObject("EducationUI", "LevelRewardNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            // Bindings follow the package's child order, with the two groups at positions 18 and
            // 24, so changing the layout order breaks these casts.
            base.ConstructFromXML(xml);
            page = GetControllerAt(0);
            type = GetControllerAt(1);
            background = (GImage)GetChildAt(0);
            downGraph = (GGraph)GetChildAt(1);
            icon = (GLoader)GetChildAt(2);
            speedUpPropsNode = (GLabel)GetChildAt(3);
            rewardCountLabel = (GTextField)GetChildAt(4);
            rewardTitle = (GTextField)GetChildAt(5);
            gradeNode = (GComponent)GetChildAt(6);
            foremanAvatarNode = (GComponent)GetChildAt(7);
            upGraph = (GGraph)GetChildAt(8);
            seniorGroup = (GGroup)GetChildAt(18);
            juniorGroup = (GGroup)GetChildAt(24);
        }
    }
} // namespace EducationUI

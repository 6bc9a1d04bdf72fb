/*
 * Draws one layer cell of the trial tower: a layer number, a foreman skeleton mirrored by the
 * direction controller, and a treasure chest whose state follows progress. Reload reads the trial
 * handler's user data and pass check for the layer and picks one of three looks. A passed layer
 * hides the foreman and shows an empty chest. The current unpassed layer gets a clickable chest
 * with looping animations that opens TrialLevelInfoWindow. Any other layer shows a closed chest
 * and an idle foreman.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using Spine.Unity;

namespace TrialUI
{
    public class TrialCellNode : GComponent
    {
        /// <summary>
        /// Page indices of the direction controller.
        /// </summary>
        const int right = 0;
        const int left = 1;

        public Controller direction;
        public GTextField layerLabel;
        public GImage cowboyUnderNode;
        public TreasureBtn treasureBtn;
        public GGraph guideTouchNode;
        public GGraph cowboyGraph;
        public GImage fogIcon;

        int _foremanId;
        SkeletonAnimation _getableChestSa;
        SkeletonAnimation _foremanAniSa;
        public const string URL = "ui://k1i6p7z2p0bu5";

        public static TrialCellNode CreateInstance()
        {
            return (TrialCellNode)UIPackage.CreateObject("TrialUI", "TrialCellNode");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            direction = this.GetControllerAt(0);
            layerLabel = (GTextField)GetChildAt(2);
            cowboyUnderNode = (GImage)GetChildAt(3);
            treasureBtn = (TreasureBtn)GetChildAt(4);
            guideTouchNode = (GGraph)GetChildAt(5);
            cowboyGraph = (GGraph)GetChildAt(6);
            fogIcon = (GImage)GetChildAt(7);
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
            // Chest skeleton is made once per cell and reused; Reload clears and restarts its
            // tracks.
            _getableChestSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_285", 2f, treasureBtn.getableChestGraph);
        }

        void OnDestroy()
        {

        }

        /// <summary>
        /// Page indices of treasureBtn's type controller for closed, getable and empty chests.
        /// </summary>
        public const int closed = 0;
        const int getable = 1;
        const int empty = 2;
        public void Reload(int layerId)
        {
            TrialData tmpServerData = DataHandler<TrialDataHandler>.Instance.TrialUserData;

            bool tmpPass = DataHandler<TrialDataHandler>.Instance.checkLayerIdIsPass(layerId);
            // Each Reload first makes the chest unclickable and drops its handler, so a cell
            // reused for another layer keeps no click from its earlier state; only the
            // current-layer branch turns it back on.
            treasureBtn.touchable = false;
            treasureBtn.onClick.Remove(TreasureBtnEvent);
            cowboyGraph.visible = true;
            cowboyUnderNode.visible = true;
            layerLabel.text = ObjectConvert.toString(layerId);
            _foremanId = DataHandler<TrialDataHandler>.Instance.getBattleTrialInfoFirstForemanId(layerId);
            // Skeleton name comes from the layer's first foreman id, so id 3 gives Foreman3.
            string tmpForemanName = string.Format("Foreman{0}", _foremanId);
            _foremanAniSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(tmpForemanName, 2f, cowboyGraph);
            // Scale is reset and the pivot centred so the negative x scale of a left cell mirrors
            // the foreman in place; right cells get the same 1.2 size without mirroring.
            cowboyGraph.SetScale(1, 1);
            cowboyGraph.SetPivot(0.5f, 0.5f);
            
            if (direction.selectedIndex == left)
            {
                cowboyGraph.scale = new Vector2(-1.2f, 1.2f);
            }else if(direction.selectedIndex == right)
            {
                cowboyGraph.scale = new Vector2(1.2f, 1.2f);
            }

            // Stops any chest animation left from an earlier state; only the getable branch starts
            // it again.
            _getableChestSa.clearTracks();
     
            // A passed layer returns early, leaving the chest unclickable and setting no foreman
            // animation.
            if (tmpPass)
            {
                cowboyGraph.visible = false;
                cowboyUnderNode.visible = false;
                treasureBtn.type.selectedIndex = empty;
                return;
            }
            else if (tmpServerData.LayerId == layerId && tmpServerData.Passed == false)
            {
                treasureBtn.type.selectedIndex = getable;
                treasureBtn.touchable = true;
                treasureBtn.onClick.Add(TreasureBtnEvent);
                _foremanAniSa.setAnimation("watch_active2", true);
                _getableChestSa.setAnimationForTrack(0, "ui1", true);
            }
            else
            {
                treasureBtn.type.selectedIndex = closed;
                _foremanAniSa.setAnimation("watch_hold1", true);
            }
                
        }

        private void TreasureBtnEvent()
        {
            SingletonData<PopupManager>.Instance.ShowWindow<TrialLevelInfoWindow>();
        }
        
    }
}

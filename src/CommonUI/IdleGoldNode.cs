/*
 * Displays a gold indicator with two Spine effects hosted in graph children: one looping idle clip
 * and one that plays one-shot show or upgrade clips. ConstructFromXML binds the children, then
 * awake attaches both skeletons, so the play methods work only after construction has finished.
 * playShowAnimation swaps from the looping graph to the show graph, playUpgradeAnimation overlays
 * the show graph, and onHide hides every part.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;

namespace CommonUI
{
    public class IdleGoldNode : GLabel
    {
        public GImage bg;
        public GImage goldIocn;
        public GGraph labelShowGraph;
        public GGraph labelGraph;
        public const string URL = "ui://qplaitbvqizntael";

        #region Animation
        SkeletonAnimation _sa;
        SkeletonAnimation _showSa;

        /// <summary>
        /// base.ConstructFromResource builds the children and calls ConstructFromXML, so the graphs
        /// that awake needs are bound only after it returns.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        void onDestroy()
        {
            _sa = null;
            _showSa = null;
        }

        void awake()
        {
            _sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_289", 2, this.labelGraph);
            _sa.setAnimationForTrack(0, "ui1", true);

            _showSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_288", 2, this.labelShowGraph);
        }

        public void playShowAnimation()
        {
            bg.visible = true;
            goldIocn.visible = true;
            // Stopping actions first keeps a repeated call from stacking timed actions on either
            // graph.
            labelGraph.stopAllActions();
            labelShowGraph.stopAllActions();

            labelGraph.visible = false;
            labelShowGraph.visible = true;

            // The returned clip length times the actions on both graphs; the looping graph gets
            // the extra true argument and the show graph does not.
            float duration = _showSa.setAnimation("ui1", false);

            FairyGUIAction.runShowActionByDuration(labelGraph, duration, true);
            FairyGUIAction.runShowActionByDuration(labelShowGraph, duration);
        }

        public void onHide()
        {
            labelGraph.visible = false;
            labelShowGraph.visible = false;
            goldIocn.visible = false;
            bg.visible = false;
        }

        public void playUpgradeAnimation()
        {
            bg.visible = true;
            goldIocn.visible = true;
            labelGraph.stopAllActions();
            labelShowGraph.stopAllActions();

            // Unlike playShowAnimation, the looping graph keeps its current visibility and the
            // one-shot plays clip ui2.
            labelShowGraph.visible = true;

            float duration = _showSa.setAnimation("ui2", false);

            FairyGUIAction.runShowActionByDuration(labelShowGraph, duration);
        }

        #endregion

        public static IdleGoldNode CreateInstance()
        {
            return (IdleGoldNode)UIPackage.CreateObject("CommonUI", "IdleGoldNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 3 is not bound; the indices must match the package layout or the casts throw.
            bg = (GImage)GetChildAt(0);
            goldIocn = (GImage)GetChildAt(1);
            labelShowGraph = (GGraph)GetChildAt(2);
            labelGraph = (GGraph)GetChildAt(4);
        }
    }
}

/*
 * Shows an ore icon with two Spine effects in graph children: a looping idle clip and a one-shot
 * show or upgrade clip. Children are bound in ConstructFromXML, and awake attaches the skeletons
 * right after. The show animation runs only when CommonConfig.IsProduction() or
 * CommonConfig.TestShowUI is true. onHide hides just the two graphs and leaves oreIcon as it is.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;

namespace CommonUI
{
    public class IdleOreNode : GLabel
    {
        public GGraph labelShowGraph;
        public GLoader oreIcon;
        public GGraph labelGraph;
        public const string URL = "ui://qplaitbvqizntaem";

        #region Animation
        SkeletonAnimation _sa;
        SkeletonAnimation _showSa;

        /// <summary>
        /// Order matters: awake reads labelGraph and labelShowGraph, which
        /// base.ConstructFromResource binds through ConstructFromXML.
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
            // Outside production with TestShowUI off, the call returns before touching any graph,
            // so the current visibility stays.
            if (!CommonConfig.IsProduction() && !CommonConfig.TestShowUI) {
                return;
            }

            labelGraph.stopAllActions();
            labelShowGraph.stopAllActions();

            labelGraph.visible = false;
            labelShowGraph.visible = true;

            // Clip ui1 plays once, and its returned length times the actions on both graphs.
            float duration = _showSa.setAnimation("ui1", false);

            FairyGUIAction.runShowActionByDuration(labelGraph, duration, true);
            FairyGUIAction.runShowActionByDuration(labelShowGraph, duration);
        }

        public void onHide()
        {
            labelGraph.visible = false;
            labelShowGraph.visible = false;
        }

        public void playUpgradeAnimation()
        {
            labelGraph.stopAllActions();
            labelShowGraph.stopAllActions();

            // The looping graph is left as it is; only the show graph is made visible for clip
            // ui2.
            labelShowGraph.visible = true;

            float duration = _showSa.setAnimation("ui2", false);

            FairyGUIAction.runShowActionByDuration(labelShowGraph, duration);
        }

        #endregion

        public static IdleOreNode CreateInstance()
        {
            return (IdleOreNode)UIPackage.CreateObject("CommonUI", "IdleOreNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 and 2 are not bound; the indices must match the package layout for the
            // casts to succeed.
            labelShowGraph = (GGraph)GetChildAt(1);
            oreIcon = (GLoader)GetChildAt(3);
            labelGraph = (GGraph)GetChildAt(4);
        }
    }
}

/*
 * Holds the winner badge: a star icon between left and right labels, plus a status controller that
 * HeroNode switches between pages with and without the icon. Awake records each child's starting
 * position once the children are bound. ReloadView puts all three back at scale 1 and at those
 * positions, undoing any earlier move or scale. HeroNode calls ReloadView whenever it resets the
 * badge before showing a hero.
 */
using FairyGUI;
using Spine.Unity;
using DG.Tweening;
using UnityEngine;

namespace Battle
{
    public class WinnerNode : GComponent
    {
        private Vector2 _starOriginalXY;
        private Vector2 _rightOriginalXY;
        private Vector2 _leftOriginalXY;

        public Controller status;
        public GTextField rightLabel;
        public GImage iconNode;
        public GTextField leftLabel;
        public const string URL = "ui://14mji3uqhnvj2a";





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
        private void OnDestroy()
        {

        }
        private void Awake()
        {
            // Runs after ConstructFromXML has bound iconNode and both labels, so these reads see
            // the positions from the package layout.
            _starOriginalXY = iconNode.xy;
            _rightOriginalXY = rightLabel.xy;
            _leftOriginalXY = leftLabel.xy;
        }

        public void ReloadView()
        {
            rightLabel.SetScale(1, 1);
            leftLabel.SetScale(1, 1);
            iconNode.SetScale(1, 1);

            rightLabel.xy = _rightOriginalXY;
            leftLabel.xy = _leftOriginalXY;
            iconNode.xy = _starOriginalXY;
        }

        public static new WinnerNode CreateInstance()
        {
            return (WinnerNode)UIPackage.CreateObject("Battle", "WinnerNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            rightLabel = (GTextField)GetChildAt(0);
            iconNode = (GImage)GetChildAt(1);
            leftLabel = (GTextField)GetChildAt(2);
        }
    }
}

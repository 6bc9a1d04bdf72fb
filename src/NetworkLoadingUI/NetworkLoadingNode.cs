/*
 * Shows a full-screen loading indicator whose animation appears only after a short delay. Setting
 * show true makes the node visible in the hideAnimation state and schedules ShowAnimation after
 * _delay seconds. Setting it false hides the node and cancels that timer, so a show shorter than
 * the delay never reveals the animation.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace NetworkLoadingUI
{
    public class NetworkLoadingNode : GComponent
    {
        private bool _show = false;
        private float _delay = 0.5f;

        public Controller status;
        public GGraph background;
        public GMovieClip animation;
        public const string URL = "ui://q0j8thlf9s0s1";

        public bool show
        {
            get { return _show; }
            set
            {
                // Ignoring an unchanged value keeps a repeated true from rescheduling the timer.
                if (_show == value)
                {
                    return;
                }

                // _show still holds the old value here, so this branch is the switch from shown to
                // hidden.
                if (_show)
                {
                    Timers.inst.Remove(ShowAnimation);
                }
                else
                {
                    Timers.inst.Add(_delay, 1, ShowAnimation);
                    HideAnimation();
                }

                _show = value;

                this.visible = _show;
            }
        }

        void ShowAnimation(System.Object param)
        {
            this.status.selectedPage = "showAnimation";
        }

        void HideAnimation()
        {
            this.status.selectedPage = "hideAnimation";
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

        private void Awake()
        {
        }

        private void OnDestroy()
        {
            // Cancels a still-pending delayed show so it never fires on a disposed node.
            Timers.inst.Remove(ShowAnimation);
        }

        public static NetworkLoadingNode CreateInstance()
        {
            return (NetworkLoadingNode)UIPackage.CreateObject("NetworkLoadingUI", "NetworkLoadingNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            background = (GGraph)GetChildAt(0);
            animation = (GMovieClip)GetChildAt(1);
        }
    }
}

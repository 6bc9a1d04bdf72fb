/*
 * Ground view of the battle-prepare screen holding the team and bar building buttons. A level
 * property mirrors one level page onto this node and both buttons, and two methods each play one
 * button's transition while dimming the other button.
 */
using ButtonUI;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using GlobalTypeDefine;
using GameLib.NotificationCenter;
using Stores;

namespace EducationUI
{
    public class BattlePrepareGroundNode : GComponent
    {
        int _buildingLevel;

        public Controller levelStatus;
        public BattlePrepareTeamButton teamNode;
        public BarBtn barBuildingBtn;
        public Transition barAniamtion;
        public Transition teamAnimation;

        public const string URL = "ui://i5c3g3lse7qs5x";

        /// <summary>
        /// Page names are the level as text, e.g. 3 selects page "3" on this node and both buttons.
        /// Setting the current value does nothing, including 0 on the first call.
        /// </summary>
        public int buildingLevel
        {
            get
            {
                return _buildingLevel;
            }
            set
            {
                if (_buildingLevel == value)
                {
                    return;
                }
                _buildingLevel = value;
                levelStatus.selectedPage = ObjectConvert.toString(_buildingLevel);
                barBuildingBtn.levelStatus.selectedPage = levelStatus.selectedPage;
                teamNode.levelStatus.selectedPage = levelStatus.selectedPage;
            }
        }

        public void playTeamAnimation()
        {
            // Plays the team transition, resets the team icon to brightness 0 and dims the bar
            // icon to -0.2. playBarAnimation does the reverse.
            teamAnimation.Play();
            teamNode.adjustIconBrightness(0);
            barBuildingBtn.adjustIconBrightness(-0.2f);
        }

        public void playBarAnimation()
        {
            barAniamtion.Play();
            teamNode.adjustIconBrightness(-0.2f);
            barBuildingBtn.adjustIconBrightness(0);
        }

        public static BattlePrepareGroundNode CreateInstance()
        {
            return (BattlePrepareGroundNode)UIPackage.CreateObject("EducationUI", "BattlePrepareGroundNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The controller, children and transitions are bound by index in package order.
            // Transition 0 is the bar one and 1 is the team one.
            levelStatus = GetControllerAt(0);
            teamNode = (BattlePrepareTeamButton)GetChildAt(0);
            barBuildingBtn = (BarBtn)GetChildAt(1);
            barAniamtion = GetTransitionAt(0);
            teamAnimation = GetTransitionAt(1);
        }
    }
}

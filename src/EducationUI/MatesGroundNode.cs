/*
 * Displays a two-button ground area, a holiday inn and a clan button, with a level controller that
 * is mirrored into the inn. Each play method runs its transition and dims the other button's icon.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace EducationUI
{
	public class MatesGroundNode : GComponent
	{
		public Controller levelStatus;
        public HolidayInnBtn inn;
        public AllianceBtn allianceBtn;
		public Transition holidayAnimation;
		public Transition allianceAnimation;
        private int _buildingLevel;

		public const string URL = "ui://i5c3g3lsgx2j54";

		public MatesGroundNode()
		{
		}
        public int buildingLevel
        {
            get{ return _buildingLevel;}
            set{
                // Skipping equal values avoids resetting both controllers. Level 3 selects page
                // "3" here and in the inn's controller.
                if (_buildingLevel == value) {
                    return;
                }
                _buildingLevel = value;
                this.levelStatus.selectedPage = ObjectConvert.toString(_buildingLevel, null);
                this.inn.levelStatus.selectedPage = this.levelStatus.selectedPage;
            }
        }

        public void playHolidayAnimation()
        {
            // Plays the holiday transition, restores the inn icon to 0 and dims the clan icon to
            // -0.2. playAllianceAnimation does the reverse.
            holidayAnimation.Play();
            this.inn.adjustIconBrightness(0);
            this.allianceBtn.adjustIconBrightness(-0.2f);
        }

        public void playAllianceAnimation()
        {
            allianceAnimation.Play();
            this.inn.adjustIconBrightness(-0.2f);
            this.allianceBtn.adjustIconBrightness(0);

        }

		public static MatesGroundNode CreateInstance()
		{
			return (MatesGroundNode)UIPackage.CreateObject("EducationUI", "MatesGroundNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
            // Binds the controller, children and the two transitions by position, so the component
            // layout order must match.
            levelStatus = this.GetControllerAt(0);
			inn = (HolidayInnBtn)this.GetChildAt(0);
			allianceBtn = (AllianceBtn)this.GetChildAt(1);
			holidayAnimation = this.GetTransitionAt(0);
			allianceAnimation = this.GetTransitionAt(1);
		}
	}
}

/*
 * Binds the team-choose panel's lists, buttons and labels from fixed child positions when the
 * component is built; its Awake and OnDestroy hooks run on build and dispose but have empty
 * bodies.
 */
using FairyGUI;
namespace EducationUI
{
    public class BattleTeamChooseNode : GComponent
    {
        public GComponent cowboyLabel;
        public GList cowboyList;
        public GButton closeButton;
        public GButton duleBtn;
        public GList teamList;
        public UpgradeBtn upgradeBtn;
        public GComponent enemyPowerLabel;
        public GTextField heroLabel;
        public GTextField enemyLabel;
        public GTextField teamLabel;

        public const string URL = "ui://i5c3g3lsz4x3tadiqn";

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
        }

        public static BattleTeamChooseNode CreateInstance()
        {
            return (BattleTeamChooseNode)UIPackage.CreateObject("EducationUI", "BattleTeamChooseNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Only the children at these positions are bound, and the others stay unnamed; moving
            // any child in the package shifts these indices and breaks the casts, e.g. inserting
            // one child before position 8 moves cowboyLabel to 9.
            cowboyLabel = (GComponent)GetChildAt(8);
            cowboyList = (GList)GetChildAt(9);
            closeButton = (GButton)GetChildAt(10);
            duleBtn = (GButton)GetChildAt(11);
            teamList = (GList)GetChildAt(12);
            upgradeBtn = (UpgradeBtn)GetChildAt(13);
            enemyPowerLabel = (GComponent)GetChildAt(17);
            heroLabel = (GTextField)GetChildAt(18);
            enemyLabel = (GTextField)GetChildAt(19);
            teamLabel = (GTextField)GetChildAt(22);
        }
    }
}

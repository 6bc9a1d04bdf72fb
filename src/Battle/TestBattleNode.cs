/*
 * Binds a battle view and two lists, one for the own side and one for the enemy, by child index in
 * ConstructFromXML. It adds no behavior beyond CreateInstance.
 */
using FairyGUI;

namespace Battle
{
    public class TestBattleNode : GComponent
    {
        public BattleNode battleNode;
        public GList selfList;
        public GList enemyList;

        public const string URL = "ui://14mji3uqt6jx4f";

        /// <summary>
        /// Create a new TestBattleNode
        /// </summary>
        public static TestBattleNode CreateInstance()
        {
            return (TestBattleNode) UIPackage.CreateObject("Battle", "TestBattleNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child order in the package must match these indices and types.
            this.battleNode = (BattleNode) this.GetChildAt(0);
            this.selfList = (GList) this.GetChildAt(1);
            this.enemyList = (GList) this.GetChildAt(2);
        }
    }
}

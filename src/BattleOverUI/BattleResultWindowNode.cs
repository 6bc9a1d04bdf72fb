/*
 * Wraps the BattleOverUI result window, whose only bound child is a nested BattleResultNode.
 */
namespace BattleOverUI
{
	public class BattleResultWindowNode : FairyGUI.GComponent
	{
		public BattleResultNode battleResultNode;
		public const string URL = "ui://0b5tx5ogigso22";

		public BattleResultWindowNode()
		{
		}

		public static BattleResultWindowNode CreateInstance()
		{
			return (BattleResultWindowNode)FairyGUI.UIPackage.CreateObject("BattleOverUI", "BattleResultWindowNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 comes back as a BattleResultNode only if BindAll registered that type first;
			// otherwise this cast throws.
			battleResultNode = (BattleResultNode)this.GetChildAt(0);
		}
	}
}

/*
 * Wraps the LevelUpRewardNode package item, whose first child must be a registered
 * LevelUpRewardContentNode. After the base class builds the children, ConstructFromXML keeps that
 * child in contentNode.
 */
namespace LevelUpUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class LevelUpRewardNode : GComponent
	{
		public LevelUpRewardContentNode contentNode;
		public const string URL = "ui://1bqp08kbiaufa9";

		public static LevelUpRewardNode CreateInstance()
		{
			return (LevelUpRewardNode)UIPackage.CreateObject("LevelUpUI", "LevelUpRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			contentNode = (LevelUpRewardContentNode)GetChildAt(0);
		}
	}
}

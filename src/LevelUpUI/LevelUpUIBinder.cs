/*
 * Maps four LevelUpUI item URLs to their classes in UIObjectFactory. BindAll must run before any
 * of these items is created, including ones nested inside others.
 */
using FairyGUI;

namespace LevelUpUI
{
	public class LevelUpUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension("ui://1bqp08kb11ffa1", typeof(DollarParticleBgNode));
			UIObjectFactory.SetPackageItemExtension(LevelUpRewardNode.URL, typeof(LevelUpRewardNode));
			UIObjectFactory.SetPackageItemExtension("ui://1bqp08kbmq2x0", typeof(LevelUpNode));
			UIObjectFactory.SetPackageItemExtension(LevelUpRewardContentNode.URL, typeof(LevelUpRewardContentNode));
		}
	}
}

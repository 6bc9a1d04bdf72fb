/*
 * Enemy foreman entry in a stage preview. It passes the foreman dictionary to the avatar node and
 * selects the "boss" page when isBoss is true. It selects "none" when isBoss is false or missing.
 */
using FairyGUI;
using System.Collections.Generic;

namespace PVEUI
{
	public class PVEStageCowboyInfoNode:GComponent
	{
		public Controller status;
		public GComponent avatarNode;
		public const string URL = "ui://m8hjm7w9c4e61m";

		public void reload(Dictionary<string, object> foremanDict)
		{
			CommonUI.ForemanAvatarNode node = avatarNode as CommonUI.ForemanAvatarNode;
			node.reload (foremanDict);

			bool isBoss = DictionaryConvert.boolValue (foremanDict, "isBoss", false);
			status.selectedPage = isBoss?"boss":"none";
		}

		public new static PVEStageCowboyInfoNode CreateInstance()
		{
			return (PVEStageCowboyInfoNode)UIPackage.CreateObject("PVEUI","PVEStageCowboyInfoNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = base.GetControllerAt(0);
			avatarNode = (GComponent)base.GetChildAt(1);
		}
	}
}

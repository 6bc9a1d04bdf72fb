/*
 * Shows one alliance symbol choice and records which icon file it shows. reload turns the
 * zero-based list index into a one-based icon number. For example, index 0 loads
 * "AllianceIcon1.png", the same name pattern AllianceInfoNode builds from SymbolIconId.
 */
using FairyGUI;

namespace AllianceUI
{
	public class AllianceSymbolCellNode : GComponent
	{
		public const string URL = "ui://r7qfpu7elw7h9";

		/// <summary>
		/// One-based icon number, kept so a caller can read which symbol this cell shows.
		/// </summary>
		public int iconIndex;

		public Controller status;

		public GImage bg;

		public GImage selectedBg;

		public GLoader allianceIcon;




		public AllianceSymbolCellNode()
		{
		}



		public void reload(int index)
		{
			this.iconIndex = index + 1;
			string url = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", this.iconIndex));
			this.allianceIcon.icon = url;
		}



		public new static AllianceSymbolCellNode CreateInstance()
		{
			return (AllianceSymbolCellNode)UIPackage.CreateObject("AllianceUI", "AllianceSymbolCellNode");
		}



		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			this.bg = (GImage)base.GetChildAt(0);
			this.selectedBg = (GImage)base.GetChildAt(1);
			this.allianceIcon = (GLoader)base.GetChildAt(2);
		}
	}
}

/*
 * Wraps the Battle package's TipsLabel component and exposes one controller and two text fields
 * that FairyGUI builds from the package XML.
 */
namespace Battle
{
	public class TipsLabel : FairyGUI.GComponent
	{
		public FairyGUI.Controller isCrit;
		public FairyGUI.GTextField normalLabel;
		public FairyGUI.GTextField critLabel;
		public const string URL = "ui://14mji3uqoy7si";

		public TipsLabel()
		{
		}

		public static TipsLabel CreateInstance()
		{
			return (TipsLabel)FairyGUI.UIPackage.CreateObject("Battle", "TipsLabel");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller 0 and children 0 and 1 are read by position, so reordering them in the
			// editor would break these casts.
			isCrit = this.GetControllerAt(0);
			normalLabel = (FairyGUI.GTextField)this.GetChildAt(0);
			critLabel = (FairyGUI.GTextField)this.GetChildAt(1);
		}
	}
}

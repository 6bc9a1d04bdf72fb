namespace MantoRewardUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	/// <summary>
	/// A reward row's description; the text carries an inline icon, so the label is rich text.
	/// </summary>
	public class DescLabelNode : GComponent
	{
		public GRichTextField descLabel;
		public const string URL = "ui://m035lfwasgs17";

		public static DescLabelNode CreateInstance()
		{
			return (DescLabelNode)UIPackage.CreateObject("MantoRewardUI", "DescLabelNode");
		}

		public void SetDesc(string desc)
		{
			descLabel.text = desc;
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			descLabel = (GRichTextField)GetChildAt(0);
		}
	}
}

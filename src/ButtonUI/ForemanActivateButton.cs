/*
 * Wraps the ForemanActivateButton item of the ButtonUI package and exposes its two controllers,
 * twelve children and one transition as typed fields. ConstructFromXML binds them by position
 * after the base builds the component from XML, so the field order mirrors the package's child
 * order.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class ForemanActivateButton : GButton
	{
		public Controller status;
		public Controller workTimeLabelStatus;
		public GGraph area;
		public GGraph aniNode;
		public GGraph guideTouchNode;
		public GImage expandIcon;
		public GImage resourceBg;
		public GLoader costIcon;
		public GTextField costLabel;
		public GImage speedupIcon;
		public GTextField leftTimeLabel;
		public GProgressBar progressBar;
		public GLoader background;
		public GTextField workTimeLabel;
		public Transition alert;
		public const string URL = "ui://1urp4ybgcp53d";

		public ForemanActivateButton()
		{
		}

		public static ForemanActivateButton CreateInstance()
		{
			return (ForemanActivateButton)UIPackage.CreateObject("ButtonUI", "ForemanActivateButton");
		}

		/// <summary>
		/// Children 0 through 11 are all bound here. Inserting or moving a child in the package
		/// shifts every later index and makes a cast throw or bind the wrong object.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			workTimeLabelStatus = GetControllerAt(1);
			area = (GGraph)GetChildAt(0);
			aniNode = (GGraph)GetChildAt(1);
			guideTouchNode = (GGraph)GetChildAt(2);
			expandIcon = (GImage)GetChildAt(3);
			resourceBg = (GImage)GetChildAt(4);
			costIcon = (GLoader)GetChildAt(5);
			costLabel = (GTextField)GetChildAt(6);
			speedupIcon = (GImage)GetChildAt(7);
			leftTimeLabel = (GTextField)GetChildAt(8);
			progressBar = (GProgressBar)GetChildAt(9);
			background = (GLoader)GetChildAt(10);
			workTimeLabel = (GTextField)GetChildAt(11);
			alert = GetTransitionAt(0);
		}
	}
}

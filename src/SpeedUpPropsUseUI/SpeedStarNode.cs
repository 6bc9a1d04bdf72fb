/*
 * Shows one row of a speed list: a count, a star graphic chosen by controller page name, the same
 * "X speed" text in three stacked labels, and a YES/NO page marking the last row. Awake and
 * OnDestroy are empty hooks.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace SpeedUpPropsUseUI
{
	public class SpeedStarNode : GComponent
	{
		public static SpeedStarNode CreateInstance()
		{
			return (SpeedStarNode)UIPackage.CreateObject("SpeedUpPropsUseUI", "SpeedStarNode");
		}
		
		public const string URL = "ui://j8ry2sphv2u37";

		public Controller isLastStatus;
		public GTextField countLabel;
		public UsePropStarNode starNode;
		public GTextField titleLabel;
		public SpeedPropLabelNode speedLabel;
		public GGraph lineGa;

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			isLastStatus = this.GetControllerAt(0);
			countLabel = (GTextField)this.GetChildAt(0);
			starNode = (UsePropStarNode)this.GetChildAt(1);
			titleLabel = (GTextField)this.GetChildAt(2);
			speedLabel = (SpeedPropLabelNode)this.GetChildAt(3);
			lineGa = (GGraph)this.GetChildAt(4);
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			this.Awake();
		}

		public override void Dispose()
		{
			this.OnDestroy();

			base.Dispose();
		}

		private void Awake()
		{
			
		}

		private void OnDestroy()
		{
			
		}

		/// <summary>
		/// The key must name an existing page of the star controller; the localized speed text is
		/// computed once and copied into label2 and label3.
		/// </summary>
		public void Reload(int count, int speed, string key, bool isLast = false)
		{
			this.countLabel.text = ObjectConvert.toString(count);
			this.starNode.starStatus.selectedPage = key;
			this.speedLabel.label1.text = string.Format(Common.LocalizedStringForKey("X {0}"), speed);
			this.speedLabel.label2.text = this.speedLabel.label1.text;
			this.speedLabel.label3.text = this.speedLabel.label1.text;
			this.isLastStatus.selectedPage = isLast ? "YES" : "NO";
		}
	}
}

/*
 * Shows a rich-text description in a scrolling component: SetDesc scrolls back to the top, sets
 * the text, and turns on touch scrolling only when the text is taller than the component.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace ChallengeUI
{
	public class ChallengeDescNode : GComponent
	{
		public GRichTextField descLabel;

		public const string URL = "ui://a2mlnv4afncfl";
		
		public void SetDesc(string desc)
		{
			scrollPane.posY = 0;
			descLabel.text = desc;

			if(descLabel.actualHeight > actualHeight)
			{
				scrollPane.touchEffect = true;
			}
			else
			{
				scrollPane.touchEffect = false;
			}
		}

		public static ChallengeDescNode CreateInstance()
		{
			return (ChallengeDescNode)UIPackage.CreateObject("ChallengeUI", "ChallengeDescNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			descLabel = (GRichTextField)GetChildAt(0);
		}
	}
}

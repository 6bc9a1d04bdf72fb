/*
 * Shows an equipment skill description in a scrolling box that responds to dragging only when the
 * text is taller than the box.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class WesternEquipDescScrollNode : GComponent
	{
		public GTextField skillDescLabel;

		public const string URL = "ui://i5c3g3lsyc63tadiu6";

		public void SetDesc(string desc)
		{
			// Resets to the top so new text doesn't open at the previous offset.
			this.scrollPane.posY = 0f;
			this.skillDescLabel.text = desc;
			if (this.skillDescLabel.actualHeight > this.actualHeight)
			{
				this.scrollPane.touchEffect = true;
			}
			else
			{
				this.scrollPane.touchEffect = false;
			}
		}

		public static WesternEquipDescScrollNode CreateInstance()
		{
			return (WesternEquipDescScrollNode)UIPackage.CreateObject("EducationUI", "WesternEquipDescScrollNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			this.skillDescLabel = (GTextField)base.GetChildAt(0);
		}
		
	}
}

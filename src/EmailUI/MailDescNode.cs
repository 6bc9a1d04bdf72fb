/*
 * Shows mail text in a scrollable component. SetDesc resets the scroll to the top, sets the text,
 * and turns on touch scrolling only when the text is taller than the component itself.
 */
using FairyGUI;

namespace EmailUI
{
	public class MailDescNode : GComponent
	{
		public GTextField mailTitle;
		public const string URL = "ui://4okvlew2xt4g2a";

		public MailDescNode()
		{
		}

		public void SetDesc(string desc)
		{
			scrollPane.posY = 0;
			mailTitle.text = desc;
			if(mailTitle.actualHeight > actualHeight)
			{
				scrollPane.touchEffect = true;
			}
			else
			{
				scrollPane.touchEffect = false;
			}
		}

		public static MailDescNode CreateInstance()
		{
			return (MailDescNode)UIPackage.CreateObject("EmailUI", "MailDescNode");
		}

		override public void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			mailTitle = (GTextField)GetChildAt(0);
		}
	}
}

/*
 * Shows a player name with a badge chosen by controller page. The name is shortened when its
 * rendered text is wider than a placeholder graph.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
    public partial class CommonNameNode : GLabel
    {
		public void reloadView(string name, string type = null)
        {
            title = name;
            // Measured after the full name is set. For example, a 200-wide placeholder and
            // 300-wide text give 200 × 0.9 / 300 = 0.6.
            float percent = nameTempNode.actualWidth * 0.9f / _titleObject.actualWidth;
            // Trims only when the text overflows the placeholder; the 0.9 factor aims below the
            // full width.
            if (_titleObject.actualWidth > nameTempNode.actualWidth)
            {
                name = StringConvert.CutUserName(name, percent);
                title = name;
            } 
            // A null type selects page "none"; any other string must name an existing page.
            status.selectedPage =type == null ? "none" :  type;
        }
        public static CommonNameNode CreateInstance()
        {
            return (CommonNameNode)UIPackage.CreateObject("CommonUI", "CommonNameNode");
        }
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = this.GetControllerAt(0);
            lengthStatus = this.GetControllerAt(1);
            FBFriendIcon = (GImage)this.GetChildAt(0);
            FriendIcon = (GImage)this.GetChildAt(1);
            nameTempNode = (GGraph)this.GetChildAt(2);
        }
    }
}

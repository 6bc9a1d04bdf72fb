/*
 * Bundles the graph, image, locked button and tab button that belong to one tab.
 */
namespace EducationUI
{
	public class UnlockObject
	{
		public FairyGUI.GGraph tabGraph;
		public FairyGUI.GImage tabImage;
		public LockedBtn tabUnlockedBtn;
		public EduTabButton tabButton;
	}
}

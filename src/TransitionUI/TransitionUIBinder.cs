using FairyGUI;

// No file gives this package's id; "t8rn5ui0" is made up.

namespace TransitionUI
{
	public class TransitionUIBinder
	{
		/// <summary>
		/// Registers the transition package's node; it must run before the transition window creates it.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(TransitionNode.URL, typeof(TransitionNode));
		}
	}
}

/*
 * Registers the ChatUI classes as the extensions for their package item URLs, so UIPackage creates
 * these classes instead of plain components. BindAll has to run before any ChatUI object is
 * created, or the CreateInstance casts fail.
 */
using FairyGUI;

namespace ChatUI
{
	public class ChatUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(SystemChatSpecialCellnode.URL, typeof(SystemChatSpecialCellnode));
			UIObjectFactory.SetPackageItemExtension(SystemChatNormalCellnode.URL, typeof(SystemChatNormalCellnode));
			UIObjectFactory.SetPackageItemExtension(LabelTestNode.URL, typeof(LabelTestNode));
			UIObjectFactory.SetPackageItemExtension(ChatNode.URL, typeof(ChatNode));
			UIObjectFactory.SetPackageItemExtension(ChatTypeBtn.URL, typeof(ChatTypeBtn));
			// ChatInformationCellNode is bound by a literal URL rather than a URL constant.
			UIObjectFactory.SetPackageItemExtension("ui://lh3tp0semyhy2e", typeof(ChatInformationCellNode));
			UIObjectFactory.SetPackageItemExtension(ChatLeftWordsNode.URL, typeof(ChatLeftWordsNode));
			UIObjectFactory.SetPackageItemExtension(ChatRightWordsNode.URL, typeof(ChatRightWordsNode));
		}
	}
}

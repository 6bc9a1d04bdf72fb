/*
 * Maps package item URLs of the EmailUI package to the classes that should be created for them, so
 * later creation of those items yields the typed wrappers with their fields bound.
 */
using FairyGUI;

namespace EmailUI
{
  public class EmailUIBinder
  {
    /// <summary>
    /// Must run before any EmailUI object is created; otherwise the items are built as plain base
    /// components and casts such as those in CreateInstance or in EmailNode's child lookups fail.
    /// </summary>
    public static void BindAll()
    {
      UIObjectFactory.SetPackageItemExtension(EmailReward.URL, typeof(EmailReward));
      UIObjectFactory.SetPackageItemExtension(EmailThankContentNode.URL, typeof(EmailThankContentNode));
      UIObjectFactory.SetPackageItemExtension("ui://4okvlew2he287", typeof(EmailWelcomeNode));
      UIObjectFactory.SetPackageItemExtension(InstagramButton.URL, typeof(InstagramButton));
      UIObjectFactory.SetPackageItemExtension(FacebookButton.URL, typeof(FacebookButton));
      UIObjectFactory.SetPackageItemExtension(NameNode.URL, typeof(NameNode));
      UIObjectFactory.SetPackageItemExtension(EmailBoxNode.URL, typeof(EmailBoxNode));
      UIObjectFactory.SetPackageItemExtension("ui://4okvlew2kmqhw", typeof(EmailBtnNode));
      UIObjectFactory.SetPackageItemExtension(EmailBtnReward.URL, typeof(EmailBtnReward));
      UIObjectFactory.SetPackageItemExtension(EmailContent.URL, typeof(EmailContent));
      UIObjectFactory.SetPackageItemExtension(EmailWindowNode.URL, typeof(EmailWindowNode));
      UIObjectFactory.SetPackageItemExtension(EmailNode.URL, typeof(EmailNode));
      UIObjectFactory.SetPackageItemExtension("ui://4okvlew2sg6k23", typeof(EmailInviteAllianceNode));
      UIObjectFactory.SetPackageItemExtension("ui://4okvlew2xt4g2a", typeof(MailDescNode));
    }
  }
}

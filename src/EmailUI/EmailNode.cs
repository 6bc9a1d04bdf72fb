/*
 * Typed view of a single mail panel in EmailUI: two controllers and most children are read by
 * fixed index right after the base has built the component, and several children are cast to other
 * classes of this package, which only works once EmailUIBinder has registered them.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EmailUI
{
  #region GComponentBase

  public class EmailNode : GComponent
  {
    public Controller status;
    public Controller emailType;
    public GImage bg;
    public GButton closeButton;
    public GTextField mailTitle;
    public GTextField mailLabel;
    public EmailContent mailContent;
    public GLoader EmotionsImage;
    public GComponent avatarNode;
    public EmailThankContentNode thanksListNode;
    public GList rewardList;
    public GTextField authorNameLabel;
    public GLoader allianceIcon;
    public GTextField allianceNameLabel;
    public GTextField allianceAllMailContent;
    public GGroup allianceGroup;
    public GButton grabButton;
    public GButton deleteButton;
    public EmailInviteAllianceNode emailInviteNode;
    public const string URL = "ui://4okvlew2qjfl1q";

    public EmailNode()
    {
    }

    public static EmailNode CreateInstance()
    {
      return (EmailNode)UIPackage.CreateObject("EmailUI", "EmailNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      // The base call must come first; until it runs the component has no children or controllers,
      // and the lookups below would fail.
      base.ConstructFromXML(xml);

      status = GetControllerAt(0);
      emailType = GetControllerAt(1);
      bg = (GImage)GetChildAt(0);
      closeButton = (GButton)GetChildAt(1);
      mailTitle = (GTextField)GetChildAt(2);
      mailLabel = (GTextField)GetChildAt(3);
      mailContent = (EmailContent)GetChildAt(4);
      EmotionsImage = (GLoader)GetChildAt(5);
      avatarNode = (GComponent)GetChildAt(6);
      thanksListNode = (EmailThankContentNode)GetChildAt(7);
      rewardList = (GList)GetChildAt(8);
      // Children 9 and 10 are skipped, so from here on each index is two ahead of the field's
      // position in the list.
      authorNameLabel = (GTextField)GetChildAt(11);
      allianceIcon = (GLoader)GetChildAt(12);
      allianceNameLabel = (GTextField)GetChildAt(13);
      allianceAllMailContent = (GTextField)GetChildAt(14);
      allianceGroup = (GGroup)GetChildAt(15);
      grabButton = (GButton)GetChildAt(16);
      deleteButton = (GButton)GetChildAt(17);
      emailInviteNode = (EmailInviteAllianceNode)GetChildAt(18);
    }
  }

  #endregion
}

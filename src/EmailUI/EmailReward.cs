/*
 * Component for one reward row in EmailUI, registered by EmailUIBinder under its URL so that
 * package instances come out as this type.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EmailUI
{
  #region GComponentBase

  public class EmailReward : GComponent
  {
    public Controller status;
    public GImage background;
    public GTextField rewardTitle;
    public GComponent foremanAvatarNode;
    public GTextField rewardCountLabel;
    public GLoader icon;
    public GGroup rewardGroup;
    public const string URL = "ui://4okvlew267ra1z";

    public EmailReward()
    {
    }

    public static EmailReward CreateInstance()
    {
      return (EmailReward)UIPackage.CreateObject("EmailUI", "EmailReward");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      // The controller and children are bound by position; children 0 to 5 map one-to-one onto the
      // fields in declaration order, so the layout must keep that order.
      status = GetControllerAt(0);
      background = (GImage)GetChildAt(0);
      rewardTitle = (GTextField)GetChildAt(1);
      foremanAvatarNode = (GComponent)GetChildAt(2);
      rewardCountLabel = (GTextField)GetChildAt(3);
      icon = (GLoader)GetChildAt(4);
      rewardGroup = (GGroup)GetChildAt(5);
    }
  }

  #endregion
}

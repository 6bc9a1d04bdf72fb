/*
 * Label subclass for a reward entry in EmailUI that exposes a background image, an icon loader and
 * a count text, bound from the first three children in that order.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EmailUI
{
  #region GLabelBase

  public class EmailBtnReward : GLabel
  {
    public GImage background;
    public GLoader resourceIcon;
    public GTextField countLabel;
    public const string URL = "ui://4okvlew2kmqhy";

    public EmailBtnReward()
    {
    }

    public static EmailBtnReward CreateInstance()
    {
      return (EmailBtnReward)UIPackage.CreateObject("EmailUI", "EmailBtnReward");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      background = (GImage)GetChildAt(0);
      resourceIcon = (GLoader)GetChildAt(1);
      countLabel = (GTextField)GetChildAt(2);
    }
  }

  #endregion
}

/*
 * Info panel in FacebookUI exposing a background, a friend count, an icon and two value texts,
 * taken by index once the base has built the component.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace FacebookUI
{
  #region GComponentBase

  public class FacebookGoldBoostInfoNode : GComponent
  {
    public GImage bg;
    public GTextField friendsCount;
    public GImage friendIcon;
    public GTextField multiplyValue;
    public GTextField totalValue;
    public const string URL = "ui://5lqhrxircryjv";

    public FacebookGoldBoostInfoNode()
    {
    }

    public static FacebookGoldBoostInfoNode CreateInstance()
    {
      return (FacebookGoldBoostInfoNode)UIPackage.CreateObject("FacebookUI", "FacebookGoldBoostInfoNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      bg = (GImage)GetChildAt(0);
      // Children 1 and 2 are not bound, so the text fields begin at index 3.
      friendsCount = (GTextField)GetChildAt(3);
      friendIcon = (GImage)GetChildAt(4);
      multiplyValue = (GTextField)GetChildAt(5);
      totalValue = (GTextField)GetChildAt(6);
    }
  }

  #endregion
}

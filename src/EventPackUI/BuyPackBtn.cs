/*
 * Button in EventPackUI whose first child, itself a button, is bound as bg once the base has built
 * the component from XML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EventPackUI
{
  #region GButtonBase

  public class BuyPackBtn : GButton
  {
    public GButton bg;
    public const string URL = "ui://1ldub7q9ke229";

    public BuyPackBtn()
    {
    }

    public static BuyPackBtn CreateInstance()
    {
      return (BuyPackBtn)UIPackage.CreateObject("EventPackUI", "BuyPackBtn");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      bg = (GButton)GetChildAt(0);
    }
  }

  #endregion
}

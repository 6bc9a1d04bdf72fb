/*
 * Button wrapper in EmailUI exposing a status controller, two images, two titles and a reward
 * label, all bound by index after the base has built the button from XML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EmailUI
{
  #region GButtonBase

  public class FacebookButton : GButton
  {
    public Controller status;
    public GImage background;
    public GImage image;
    public GTextField title1;
    public GTextField title2;
    public GLabel rewardNode;
    public const string URL = "ui://4okvlew2he28b";

    public FacebookButton()
    {
    }

    public static FacebookButton CreateInstance()
    {
      return (FacebookButton)UIPackage.CreateObject("EmailUI", "FacebookButton");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      // The status controller is the second one (index 1); index 0 is not bound here.
      status = GetControllerAt(1);
      background = (GImage)GetChildAt(0);
      image = (GImage)GetChildAt(1);
      title1 = (GTextField)GetChildAt(2);
      title2 = (GTextField)GetChildAt(3);
      rewardNode = (GLabel)GetChildAt(4);
    }
  }

  #endregion
}

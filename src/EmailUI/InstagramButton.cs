/*
 * Button wrapper in EmailUI with a status controller, two titles and a reward label, bound by
 * index once the base button is built.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EmailUI
{
  #region GButtonBase

  public class InstagramButton : GButton
  {
    public Controller status;
    public GTextField title1;
    public GTextField title2;
    public GLabel rewardNode;
    public const string URL = "ui://4okvlew2he28a";

    public InstagramButton()
    {
    }

    public static InstagramButton CreateInstance()
    {
      return (InstagramButton)UIPackage.CreateObject("EmailUI", "InstagramButton");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      status = GetControllerAt(1);
      // Children 0 and 1 are not bound, so the titles start at index 2, matching FacebookButton's
      // layout.
      title1 = (GTextField)GetChildAt(2);
      title2 = (GTextField)GetChildAt(3);
      rewardNode = (GLabel)GetChildAt(4);
    }
  }

  #endregion
}

/*
 * Select-all button in FacebookUI binding controller 0 and two images from children 0 and 1;
 * FacebookSearchNode expects its child 4 to be created as this class.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace FacebookUI
{
  #region GButtonBase

  public class FacebookSelectedAllBtn : GButton
  {
    public Controller status;
    public GImage bg;
    public GImage selectedIcon;
    public const string URL = "ui://5lqhrxircryj4";

    public FacebookSelectedAllBtn()
    {
    }

    public static FacebookSelectedAllBtn CreateInstance()
    {
      return (FacebookSelectedAllBtn)UIPackage.CreateObject("FacebookUI", "FacebookSelectedAllBtn");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      status = GetControllerAt(0);
      bg = (GImage)GetChildAt(0);
      selectedIcon = (GImage)GetChildAt(1);
    }
  }

  #endregion
}

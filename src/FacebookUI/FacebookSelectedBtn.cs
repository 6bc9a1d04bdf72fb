/*
 * Selection button in FacebookUI with the same bindings as FacebookSelectedAllBtn (controller 0
 * and images at children 0 and 1), registered under its own URL in FacebookUIBinder.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace FacebookUI
{
  #region GButtonBase

  public class FacebookSelectedBtn : GButton
  {
    public Controller status;
    public GImage bg;
    public GImage selectedIcon;
    public const string URL = "ui://5lqhrxircryj16";

    public FacebookSelectedBtn()
    {
    }

    public static FacebookSelectedBtn CreateInstance()
    {
      return (FacebookSelectedBtn)UIPackage.CreateObject("FacebookUI", "FacebookSelectedBtn");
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

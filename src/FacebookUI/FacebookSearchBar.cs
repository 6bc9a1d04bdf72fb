/*
 * Search bar in FacebookUI with a controller, two images, a text input and a delete button, bound
 * from children 0 to 3 after the base build.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace FacebookUI
{
  #region GComponentBase

  /// <summary>
  /// FacebookSearchNode casts its child 2 to this class, so it must stay registered in
  /// FacebookUIBinder.
  /// </summary>
  public class FacebookSearchBar : GComponent
  {
    public Controller clearBtnStatus;
    public GImage background;
    public GImage icon;
    public GTextInput inputLabel;
    public GButton deleteButton;
    public const string URL = "ui://5lqhrxircryjx";

    public FacebookSearchBar()
    {
    }

    public static FacebookSearchBar CreateInstance()
    {
      return (FacebookSearchBar)UIPackage.CreateObject("FacebookUI", "FacebookSearchBar");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      clearBtnStatus = GetControllerAt(0);
      background = (GImage)GetChildAt(0);
      icon = (GImage)GetChildAt(1);
      inputLabel = (GTextInput)GetChildAt(2);
      deleteButton = (GButton)GetChildAt(3);
    }
  }

  #endregion
}

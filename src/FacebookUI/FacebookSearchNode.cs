/*
 * Search panel in FacebookUI that binds a controller and children 0 to 4, casting child 2 to
 * FacebookSearchBar and child 4 to FacebookSelectedAllBtn.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace FacebookUI
{
  #region GComponentBase

  public class FacebookSearchNode : GComponent
  {
    public Controller clearBtnStatus;
    public GButton closeButton;
    public GImage downBg;
    public FacebookSearchBar serchBar;
    public GTextField label;
    public FacebookSelectedAllBtn selectAllBtn;
    public const string URL = "ui://5lqhrxircryj5";

    public FacebookSearchNode()
    {
    }

    public static FacebookSearchNode CreateInstance()
    {
      return (FacebookSearchNode)UIPackage.CreateObject("FacebookUI", "FacebookSearchNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      // Both custom casts below succeed only if FacebookUIBinder has registered those classes
      // before this node is created; otherwise the children are plain base objects.
      base.ConstructFromXML(xml);

      clearBtnStatus = GetControllerAt(0);
      closeButton = (GButton)GetChildAt(0);
      downBg = (GImage)GetChildAt(1);
      serchBar = (FacebookSearchBar)GetChildAt(2);
      label = (GTextField)GetChildAt(3);
      selectAllBtn = (FacebookSelectedAllBtn)GetChildAt(4);
    }
  }

  #endregion
}

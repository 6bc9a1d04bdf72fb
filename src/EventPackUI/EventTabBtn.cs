/*
 * Tab button in EventPackUI binding its second controller and children 0 and 2 after the base
 * build; controller 0 and child 1 are left unbound, so the indices must follow the layout order.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EventPackUI
{
  #region GButtonBase

  public class EventTabBtn : GButton
  {
    public Controller type;
    public GLoader background;
    public GImage redPoint;
    public const string URL = "ui://1ldub7q9fevn12";

    public EventTabBtn()
    {
    }

    public static EventTabBtn CreateInstance()
    {
      return (EventTabBtn)UIPackage.CreateObject("EventPackUI", "EventTabBtn");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      type = GetControllerAt(1);
      background = (GLoader)GetChildAt(0);
      redPoint = (GImage)GetChildAt(2);
    }
  }

  #endregion
}

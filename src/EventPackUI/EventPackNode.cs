/*
 * Pack panel of EventPackUI with a type controller and five children bound by index; child 0 is
 * cast to EventPackContentNode, which needs the registration in EventPackUIBinder.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EventPackUI
{
  #region GComponentBase

  public class EventPackNode : GComponent
  {
    public Controller type;
    public EventPackContentNode contentNode;
    public GList packList;
    public GComponent confirmAniNode;
    public GList btnList;
    public GButton closeButton;
    public const string URL = "ui://1ldub7q9ke228";

    public EventPackNode()
    {
    }

    public static EventPackNode CreateInstance()
    {
      return (EventPackNode)UIPackage.CreateObject("EventPackUI", "EventPackNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      type = GetControllerAt(0);
      contentNode = (EventPackContentNode)GetChildAt(0);
      packList = (GList)GetChildAt(1);
      confirmAniNode = (GComponent)GetChildAt(2);
      btnList = (GList)GetChildAt(3);
      // Children 4 to 6 are not bound, so the close button sits at index 7.
      closeButton = (GButton)GetChildAt(7);
    }
  }

  #endregion
}

/*
 * Component whose only bound child is a graph at index 0, fetched after the base has built the
 * component; EventPackUIBinder registers it by its URL.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EventPackUI
{
  #region GComponentBase

  public class PlaceHolderNode : GComponent
  {
    public GGraph empty;
    public const string URL = "ui://1ldub7q9xnva13";

    public PlaceHolderNode()
    {
    }

    public static PlaceHolderNode CreateInstance()
    {
      return (PlaceHolderNode)UIPackage.CreateObject("EventPackUI", "PlaceHolderNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      empty = (GGraph)GetChildAt(0);
    }
  }

  #endregion
}

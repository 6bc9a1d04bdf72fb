/*
 * Wraps a button from the EducationUI package and exposes its controller and two of its children
 * as typed fields, looked up by position once the base has built the component from package XML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EducationUI
{
  #region GButtonBase

  public class WestShopBtn : GButton
  {
    public Controller levelStatus;
    public GGraph effectGraph;
    public BuildingIconNode weaponAlertNode;
    public const string URL = "ui://i5c3g3lstqr094";

    public WestShopBtn()
    {
    }

    public static WestShopBtn CreateInstance()
    {
      return (WestShopBtn)UIPackage.CreateObject("EducationUI", "WestShopBtn");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      levelStatus = GetControllerAt(0);
      effectGraph = (GGraph)GetChildAt(1);
      weaponAlertNode = (BuildingIconNode)GetChildAt(2);
    }
  }

  #endregion
}

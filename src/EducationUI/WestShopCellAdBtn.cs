/*
 * Typed wrapper for a button in the EducationUI package; CreateInstance builds it by package and
 * item name, and ConstructFromXML binds its first controller and first child after the base build.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EducationUI
{
  #region GButtonBase

  public class WestShopCellAdBtn : GButton
  {
    public Controller status;
    public GButton bg;
    public const string URL = "ui://i5c3g3lso92rtadiu5";

    public WestShopCellAdBtn()
    {
    }

    public static WestShopCellAdBtn CreateInstance()
    {
      return (WestShopCellAdBtn)UIPackage.CreateObject("EducationUI", "WestShopCellAdBtn");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      status = GetControllerAt(0);
      bg = (GButton)GetChildAt(0);
    }
  }

  #endregion
}

/*
 * Promote button in EquipmentForgeUI with three controllers, a count text and a resource icon, all
 * fetched by index after the base button has read its XML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EquipmentForgeUI
{
  #region GButtonBase

  public class ForegePromoteButton : GButton
  {
    public Controller status;
    public Controller resourceEnough;
    public Controller colorStatus;
    public GTextField countLabel;
    public GLoader resourcesIcon;
    public const string URL = "ui://2yjnquunmgwbo";

    public ForegePromoteButton()
    {
    }

    public static ForegePromoteButton CreateInstance()
    {
      return (ForegePromoteButton)UIPackage.CreateObject("EquipmentForgeUI", "ForegePromoteButton");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      // Controllers 1 to 3 are bound and index 0 is not; likewise, only children 2 and 3 are
      // taken.
      status = GetControllerAt(1);
      resourceEnough = GetControllerAt(2);
      colorStatus = GetControllerAt(3);
      countLabel = (GTextField)GetChildAt(2);
      resourcesIcon = (GLoader)GetChildAt(3);
    }
  }

  #endregion
}

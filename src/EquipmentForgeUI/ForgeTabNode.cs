/*
 * Tab strip for EquipmentForgeUI holding a controller and two buttons at children 0 and 1; it is
 * registered in EquipmentForgeUIBinder by its URL so that package instances are created as this
 * class.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EquipmentForgeUI
{
  #region GComponentBase

  public class ForgeTabNode : GComponent
  {
    public Controller status;
    public GButton upgradeTap;
    public GButton promoteTap;
    public const string URL = "ui://2yjnquunmgwbm";

    public ForgeTabNode()
    {
    }

    public static ForgeTabNode CreateInstance()
    {
      return (ForgeTabNode)UIPackage.CreateObject("EquipmentForgeUI", "ForgeTabNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      status = GetControllerAt(0);
      upgradeTap = (GButton)GetChildAt(0);
      promoteTap = (GButton)GetChildAt(1);
    }
  }

  #endregion
}

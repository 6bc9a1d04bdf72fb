/*
 * Wraps one text field, child 0 of the component, which becomes available only after the base has
 * built the children from package XML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EmailUI
{
  #region GComponentBase

  public class NameNode : GComponent
  {
    public GTextField nameText;
    public const string URL = "ui://4okvlew2i2se1d";

    public NameNode()
    {
    }

    public static NameNode CreateInstance()
    {
      return (NameNode)UIPackage.CreateObject("EmailUI", "NameNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      nameText = (GTextField)GetChildAt(0);
    }
  }

  #endregion
}

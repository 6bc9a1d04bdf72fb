/*
 * Outer window component whose only bound child is an EmailNode at index 0, so the EmailNode
 * registration in EmailUIBinder has to be in place before this is created.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EmailUI
{
  #region GComponentBase

  public class EmailWindowNode : GComponent
  {
    public EmailNode emailNode;
    public const string URL = "ui://4okvlew2qjfl1p";

    public EmailWindowNode()
    {
    }

    public static EmailWindowNode CreateInstance()
    {
      return (EmailWindowNode)UIPackage.CreateObject("EmailUI", "EmailWindowNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      emailNode = (EmailNode)GetChildAt(0);
    }
  }

  #endregion
}

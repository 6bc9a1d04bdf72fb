/*
 * Holds two text fields taken from children 0 and 1; EmailNode casts its child 7 to this class, so
 * that child must be built as this type through the binder registration.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EmailUI
{
  #region GComponentBase

  public class EmailThankContentNode : GComponent
  {
    public GTextField contentLabel;
    public GTextField thanksListLabel;
    public const string URL = "ui://4okvlew2dojl1t";

    public EmailThankContentNode()
    {
    }

    public static EmailThankContentNode CreateInstance()
    {
      return (EmailThankContentNode)UIPackage.CreateObject("EmailUI", "EmailThankContentNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      contentLabel = (GTextField)GetChildAt(0);
      thanksListLabel = (GTextField)GetChildAt(1);
    }
  }

  #endregion
}

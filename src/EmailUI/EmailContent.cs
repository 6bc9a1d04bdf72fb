/*
 * Component holding one text field, bound from child 0 after the base build; EmailNode casts one
 * of its own children to this type, so it must stay registered in EmailUIBinder.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EmailUI
{
  #region GComponentBase

  public class EmailContent : GComponent
  {
    public GTextField mailContent;
    public const string URL = "ui://4okvlew2m8d01r";

    public EmailContent()
    {
    }

    public static EmailContent CreateInstance()
    {
      return (EmailContent)UIPackage.CreateObject("EmailUI", "EmailContent");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      mailContent = (GTextField)GetChildAt(0);
    }
  }

  #endregion
}

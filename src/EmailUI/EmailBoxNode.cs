/*
 * Typed view over a mail-box component in the EmailUI package, whose fields are filled by position
 * after the base constructor has read the package XML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EmailUI
{
  #region GComponentBase

  public class EmailBoxNode : GComponent
  {
    public Controller status;
    public GLabel background;
    public GImage listBg;
    public GButton closeButton;
    public GList list;
    public GGroup mailGroup;
    public const string URL = "ui://4okvlew2kmqhr";

    public EmailBoxNode()
    {
    }

    public static EmailBoxNode CreateInstance()
    {
      return (EmailBoxNode)UIPackage.CreateObject("EmailUI", "EmailBoxNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      status = GetControllerAt(0);
      background = (GLabel)GetChildAt(0);
      listBg = (GImage)GetChildAt(1);
      closeButton = (GButton)GetChildAt(2);
      list = (GList)GetChildAt(3);
      // Index 4 is skipped, so mailGroup is the sixth child; inserting or reordering children in
      // the layout shifts every index here.
      mailGroup = (GGroup)GetChildAt(5);
    }
  }

  #endregion
}

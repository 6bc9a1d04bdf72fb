/*
 * Outer FAQ component binding a FAQHowToNode from child 0 and a close button from child 1; the
 * first cast holds only if that child is created as FAQHowToNode through registration.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace FAQUI
{
  #region GComponentBase

  public class FAQHowToMainNode : GComponent
  {
    public FAQHowToNode mainNode;
    public GButton closeButton;
    public const string URL = "ui://grerymk0gh7ne";

    public FAQHowToMainNode()
    {
    }

    public static FAQHowToMainNode CreateInstance()
    {
      return (FAQHowToMainNode)UIPackage.CreateObject("FAQUI", "FAQHowToMainNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      mainNode = (FAQHowToNode)GetChildAt(0);
      closeButton = (GButton)GetChildAt(1);
    }
  }

  #endregion
}

/*
 * FAQ content component binding a controller and children 0 to 3 after the base build, in layout
 * order: background label, sub-background image, list and a picture node.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace FAQUI
{
  #region GComponentBase

  public class FAQHowToNode : GComponent
  {
    public Controller status;
    public GLabel bg;
    public GImage subBackground;
    public GList list;
    public FAQPictureNode pictureNode;
    public const string URL = "ui://grerymk0gh7ng";

    public FAQHowToNode()
    {
    }

    public static FAQHowToNode CreateInstance()
    {
      return (FAQHowToNode)UIPackage.CreateObject("FAQUI", "FAQHowToNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      status = GetControllerAt(0);
      bg = (GLabel)GetChildAt(0);
      subBackground = (GImage)GetChildAt(1);
      list = (GList)GetChildAt(2);
      // This cast requires child 3 to be built as FAQPictureNode through its package registration.
      pictureNode = (FAQPictureNode)GetChildAt(3);
    }
  }

  #endregion
}

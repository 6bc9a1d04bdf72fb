/*
 * One attribute row in EquipmentForgeUI: two controllers plus an icon, an arrow, a rich value
 * text, an effect graph and an added-value text, bound from children 0 to 4 in order.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace EquipmentForgeUI
{
  #region GComponentBase

  public class ForgeAttributeNode : GComponent
  {
    public Controller status;
    public Controller addValueStatus;
    public GLoader iconNode;
    public GImage arrowImg;
    public GRichTextField valueLabel;
    public GGraph effectGraph;
    public GTextField addValueLabel;
    public const string URL = "ui://2yjnquunrvucc";

    public ForgeAttributeNode()
    {
    }

    public static ForgeAttributeNode CreateInstance()
    {
      return (ForgeAttributeNode)UIPackage.CreateObject("EquipmentForgeUI", "ForgeAttributeNode");
    }

    public override void ConstructFromXML(XML xml)
    {
      base.ConstructFromXML(xml);

      // These lookups run after the base build, since before it the component has no controllers;
      // reordering controllers or children in the layout rebinds the fields or breaks the casts.
      status = GetControllerAt(0);
      addValueStatus = GetControllerAt(1);
      iconNode = (GLoader)GetChildAt(0);
      arrowImg = (GImage)GetChildAt(1);
      valueLabel = (GRichTextField)GetChildAt(2);
      effectGraph = (GGraph)GetChildAt(3);
      addValueLabel = (GTextField)GetChildAt(4);
    }
  }

  #endregion
}

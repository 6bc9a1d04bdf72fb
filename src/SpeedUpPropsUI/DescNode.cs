/*
 * A scrollable rich-text description panel. SetDesc resets the scroll to the top, sets the text,
 * and allows drag scrolling only when the text is taller than the panel.
 */
using FairyGUI;
using GameHTTP;
using GameLib;
using GameLib.NotificationCenter;
using play.collection;
using play.game;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Serialization;

namespace SpeedUpPropsUI {
    //
    // 自动代码, 不需手动修改
    //
    public class DescNode : GComponent {
        public GRichTextField descLabel;

        public const string URL = "ui://hjhe94y7nj6017";

        public DescNode() {
        }

        //可调用方法
        public void SetDesc(string desc) {
            // Scrolling is reset first so a new text does not open at the old text's scroll
            // offset.
            scrollPane.posY = 0;
            descLabel.text = desc;
            // For example, 300-high text in a 200-high panel turns drag scrolling on; equal
            // heights leave it off.
            if(descLabel.actualHeight > actualHeight) {
                scrollPane.touchEffect = true;
            } else {
                scrollPane.touchEffect = false;
            }
        }

        public static DescNode CreateInstance() {
            return (DescNode)UIPackage.CreateObject("SpeedUpPropsUI", "DescNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);

            descLabel = (GRichTextField)GetChildAt(0);
        }
    }
}

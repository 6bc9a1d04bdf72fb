/*
 * A bubble label whose animated child title uses a smaller font for German and French (40) than
 * for other languages (50), chosen once at construction.
 */
using FairyGUI;

namespace CommonUI {
    public class AlertBubbleNode : GLabel {

        public Controller status;
        public AlertBubbleAniNode aniNode;
        
        public const string URL = "ui://qplaitbvoe8gtafh";

        public AlertBubbleNode() {}
        
        public override void ConstructFromResource() {
            base.ConstructFromResource();
            Awake();
        }
        
        void Awake() {
            TextFormat textFormat = aniNode.titleLabel.textFormat;
            if (Common.GetCurrentLanguage() == "de") {
                textFormat.size = 40;
            }else if (Common.GetCurrentLanguage() == "fr") {
                textFormat.size = 40;
            } else {
                textFormat.size = 50;
            }
            
            // The changed copy only takes effect when it is assigned back through the textFormat
            // setter.
            aniNode.titleLabel.textFormat = textFormat;
        }
        
        public static AlertBubbleNode CreateInstance() {
            return (AlertBubbleNode)UIPackage.CreateObject("CommonUI", "AlertBubbleNode");
        }
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            status = this.GetControllerAt(0);
            aniNode = (AlertBubbleAniNode)this.GetChildAt(0);
        }
    }
}

/*
 * Displays one promoted attribute value whose text form depends on valueKey. Set valueKey before
 * the count properties, because they branch on it. activeSkill shows a formatted duration plus a
 * localized BOOST word, fillTime shows the value with a localized time unit, and every other key
 * shows the plain number. A Spine effect is created at construction, and playEffectAnimation plays
 * it only when isPlayEffect is true.
 */
using DG.Tweening;
using FairyGUI;
using Spine.Unity;

namespace CommonUI {
    public class AttributePromoteNode : GComponent {

        /// <summary>
        /// Gate for playEffectAnimation; it is false by default, so callers must enable it for the
        /// effect to play.
        /// </summary>
        public bool isPlayEffect = false;
        public Controller status;
        public Controller addValueStatus;
        public GLoader iconNode;
        public GImage arrowImg;
        public GRichTextField valueLabel;
        public GGraph effectGraph;
        public Transition animation;

        string _valueKey;
        public string valueKey {
            get {return _valueKey;}
            set {
                _valueKey = value;
                status.selectedPage = _valueKey;
                
                TextFormat textFormat = valueLabel.textFormat;
                // Font size: the activeSkill page uses 40 for German, 50 for French and 70
                // otherwise, and every other page uses 70.
                if (status.selectedPage == "activeSkill") {
                    if (Common.GetCurrentLanguage() == "de") {
                        textFormat.size = 40;
                    } else if (Common.GetCurrentLanguage() == "fr") {
                        textFormat.size = 50;
                    } else {
                        textFormat.size = 70;
                    }
                } else {
                    textFormat.size = 70;
                }
                
                // Assigning the copy back through the setter is what applies the new size.
                valueLabel.textFormat = textFormat;
            }
        }
        
        int _valueIntCount;
        public int valueIntCount {
            get {return _valueIntCount;}
            set {
                _valueIntCount = value;
                if (valueKey == "activeSkill") {
                    string boosterText = Common.LocalizedStringForKey("BOOST");
                    // The int is formatted as a duration by the shared DateTimeFormatter and
                    // followed by the localized BOOST text.
                    valueLabel.text = DateTimeFormatter.Default.GetFormatString(_valueIntCount) + " " + boosterText;
                }else {
                    valueLabel.text = _valueIntCount.toMPString();
                }
            }
        }
            
        float _valueFloadCount;
        public float valueFloadCount {
            get {return _valueFloadCount;}
            set {
                _valueFloadCount = value;
                if (valueKey == "fillTime") {
                    // Appends a space and the localized seconds unit after the value.
                    valueLabel.text = _valueFloadCount.toString() + " " + ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS;
                } else {
                    valueLabel.text = _valueFloadCount.toString();
                }
            }
        }

        SkeletonAnimation _sa;
        
        public const string URL = "ui://qplaitbvhi3ttabl";

        public AttributePromoteNode() {}
        
        public override void ConstructFromResource() {
            base.ConstructFromResource();
            // Created once, after base construction has assigned effectGraph; every
            // playEffectAnimation call reuses this instance.
            _sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_232", 2, this.effectGraph);
        }

        public void playEffectAnimation() {
            if (!isPlayEffect) return;
            string str = string.Empty;
            switch (status.selectedPage) {
                // The mining and oreProduction pages use the "fang" clip, and every other page
                // uses "yuan".
                case "mining": case "oreProduction":
                    str = "fang";
                    break;
                default:
                    str = "yuan";
                    break;
            }
            
            _sa.setAnimation(str, false, 0, 0);
        }
        
        public static AttributePromoteNode CreateInstance() {
            return (AttributePromoteNode)UIPackage.CreateObject("CommonUI", "AttributePromoteNode");
        }
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            status = this.GetControllerAt(0);
            addValueStatus = this.GetControllerAt(1);
            iconNode = (GLoader)this.GetChildAt(0);
            arrowImg = (GImage)this.GetChildAt(1);
            valueLabel = (GRichTextField)this.GetChildAt(2);
            effectGraph = (GGraph)this.GetChildAt(3);
            animation = this.GetTransitionAt(0);
        }
    }
}

/*
 * Shows one attribute value with an icon and plays change animations on it. Callers set valueKey
 * to pick the controller page and valueCount for a plain value. Alternatively they call one of the
 * add or cut-down methods, which store the final value, spawn a floating label with the delta and
 * run PlayAnimation. The floating label then rises and fades while the value label switches to the
 * stored result and pulses. playEffectAnimation overlays a Spine effect whose clip depends on the
 * current page.
 */
using Spine.Unity;
using UnityEngine;
using FairyGUI;
using DG.Tweening;

namespace CommonUI {
    public class AttributeNode : GComponent {
        
        public Controller status;
        public Controller addValueStatus;
        public Controller bgStatus;
        public GImage bg;
        public GLoader iconNode;
        public GImage arrowImg;
        public GTextField addValueLabel;
        public GRichTextField valueLabel;
        public GGraph effectGraph;
        public Transition levelUpAni;

        int _resultIntValue;
        float _resultFloatValue;
        /// <summary>
        /// Chooses which of the two stored results ReloadResultValueView shows; each
        /// Play...Animation method sets it together with the matching result.
        /// </summary>
        bool _IsInt = false;
        /// <summary>
        /// Spine effect created by playEffectAnimation and removed from its parent in Dispose.
        /// </summary>
        SkeletonAnimation _sa = null;
        string _valueKey;
        int _valueCount;
        
        public const string URL = "ui://qplaitbvfbacta4f";

        public AttributeNode() {}
        
        public override void Dispose() {
            if (_sa != null) {
                FairyGUIChild.removeFromParent(_sa.graph, true);
                _sa = null;
            }
            base.Dispose();
        }

        void PlayAnimation(GObject obj) {    
            // Timeline: wait 1/6 s, swap in the result value, then five 1/15 s scale steps
            // alternating between 1 and 1.1, about 0.5 s in total.
            Sequence sequence = FairyGUIAction.CreateSequence(this.valueLabel);
            sequence.AppendInterval(0.16666667f);
            // The swap reads the stored result at the moment it fires, so a second call within 1/6
            // s makes both animations show the later result.
            sequence.AppendCallback(ReloadResultValueView);

            sequence.Append(this.valueLabel.DoTweenScale(new Vector2(1f, 1f), 0.06666667f).SetEase(Ease.InOutSine));
            sequence.Append(this.valueLabel.DoTweenScale(new Vector2(1.1f, 1.1f), 0.06666667f).SetEase(Ease.InOutSine));
            sequence.Append(this.valueLabel.DoTweenScale(new Vector2(1f, 1f), 0.06666667f).SetEase(Ease.InOutSine));
            sequence.Append(this.valueLabel.DoTweenScale(new Vector2(1.1f, 1.1f), 0.06666667f).SetEase(Ease.InOutSine));
            sequence.Append(this.valueLabel.DoTweenScale(new Vector2(1f, 1f), 0.06666667f).SetEase(Ease.InOutSine));

            // The floating label rises by one label height over 1/6 s, in parallel with its fade
            // sequence.
            obj.DoTweenMoveY(this.valueLabel.y - this.valueLabel.actualHeight, 0.16666667f).SetEase(Ease.InOutSine);
            
            Sequence sequenceFloat = FairyGUIAction.CreateSequence(obj);
            // Fades in over 1/6 s, holds for 1/3 s and fades out over 4/15 s; the label is removed
            // when this sequence completes, about 0.77 s after the start.
            sequenceFloat.Append(obj.DoTweenFade(1, 0.16666667f).SetEase(Ease.InOutSine));
            sequenceFloat.AppendInterval(0.33333334f);
            sequenceFloat.Append(obj.DoTweenFade(0, 0.26666668f).SetEase(Ease.InOutSine));
            sequenceFloat.OnComplete(FairyGUIAction.removeCallBack(obj));
        }
        
        public void PlayAddIntAnimation(int count, int resultValue) {
            _resultIntValue = resultValue;
            _IsInt = true;
            // Puts a plus sign in front of the MP-formatted count.
            string str = "+" + count.toMPString();
            PlayAddAnimation(str);
        }

        public void PlayAddFloatAnimation(float count, float resultValue) {
            _resultFloatValue = resultValue;
            _IsInt = false;
            // Float deltas use the default string conversion after the plus sign.
            string str = "+" + count;
            PlayAddAnimation(str);
        }
        
        void PlayAddAnimation(string str) {
            AttributeAddLabelNode commonFloatNode = AttributeAddLabelNode.CreateInstance();
            commonFloatNode.label.text = str;
            commonFloatNode.SetPivot(.5f, .5f);
            this.AddChild(commonFloatNode);
            // Starts over the value label and fully transparent; PlayAnimation fades it in.
            commonFloatNode.xy = this.valueLabel.xy;
            commonFloatNode.alpha = 0;
            this.PlayAnimation(commonFloatNode);
        }

        public void PlayCutDownIntAnimation(int count, int resultValue) {
            _resultIntValue = resultValue;
            _IsInt = true;
            // No sign is added here; the text is the count's own string form.
            PlayCutDownAnimation(count.toString());
        }

        public void PlayCutDownFloatAnimation(float count, float resultValue) {
            _resultFloatValue = resultValue;
            _IsInt = false;
            PlayCutDownAnimation(count.toString());
        }
        
        void PlayCutDownAnimation(string str) {
            AttributeCutDownLabelNode commonFloatNode = AttributeCutDownLabelNode.CreateInstance();
            commonFloatNode.label.text = str;
            commonFloatNode.SetPivot(.5f, .5f);
            this.AddChild(commonFloatNode);
            commonFloatNode.xy = this.valueLabel.xy;
            commonFloatNode.alpha = 0;
            this.PlayAnimation(commonFloatNode);
        }
        
        public void playEffectAnimation() {
            _sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_232", 2, this.effectGraph);
            
            string str = string.Empty;
            // The mining and oreProduction pages play the "fang" clip, and every other page plays
            // the "yuan" clip.
            switch (status.selectedPage) {
                case "mining": case "oreProduction":
                    str = "fang";
                    break;
                default:
                    str = "yuan";
                    break;
            }
            
            _sa.setAnimation(str, false, 0, 0);
        }
        
        void ReloadResultValueView() {
            if (_IsInt) {
                valueLabel.text = _resultIntValue.toMPString();
            } else {
                valueLabel.text = _resultFloatValue.toString();
            }
        }

        public string valueKey {
            get {return _valueKey;}
            set {
                _valueKey = value;
                // The key must name a page of the status controller, because it is used directly
                // as the page name.
                status.selectedPage = _valueKey;
            }
        }

        public int valueCount {
            get {return _valueCount;}
            set {
                _valueCount = value;
                // Sets the label directly, with no animation; a running PlayAnimation may later
                // overwrite it with its stored result.
                valueLabel.text = _valueCount.toString();
            }
        }
        
        public static AttributeNode CreateInstance() {
            return (AttributeNode)UIPackage.CreateObject("CommonUI", "AttributeNode");
        }
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            status = this.GetControllerAt(0);
            addValueStatus = this.GetControllerAt(1);
            bgStatus = this.GetControllerAt(2);
            bg = (GImage)this.GetChildAt(0);
            iconNode = (GLoader)this.GetChildAt(1);
            arrowImg = (GImage)this.GetChildAt(2);
            addValueLabel = (GTextField)this.GetChildAt(3);
            valueLabel = (GRichTextField)this.GetChildAt(4);
            effectGraph = (GGraph)this.GetChildAt(5);
            levelUpAni = this.GetTransitionAt(0);
        }
    }
}

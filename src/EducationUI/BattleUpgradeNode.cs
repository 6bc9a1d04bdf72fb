/*
 * Holds a list of hero cells and can scroll that list so a given cell comes into view.
 * `ScrollToHeroCellNode` works out how far the cell's bottom edge is from a point 60% of the way
 * down the screen. It then tweens the list's vertical scroll position by that amount over one
 * second and can run a callback when the tween finishes.
 */
namespace EducationUI {
	using DG.Tweening;
	using DG.Tweening.Core;
	using DG.Tweening.Plugins.Options;
	using FairyGUI;
	using FairyGUI.Utils;
	using UnityEngine;
	
	public partial class BattleUpgradeNode : GComponent {
		public GGraph bg;
		public GLabel titleBg;
		public GButton closeButton;
		public GList cowboyList;
		public const string URL = "ui://i5c3g3lsfysrtadira";
		
		public void ScrollToHeroCellNode(BattlePrepareHeroCellNode node, TweenCallback callback = null) {
			// The reference point is 60% of the root height, converted into the list's coordinate
			// space so it can be compared with the cell.
			Vector2 worldPoint = new Vector2(0, (FairyGUI.GRoot.inst.height * 0.6f));
			Vector2 targetPoint = FairyGUI.GRoot.inst.TransformPoint(worldPoint, this.cowboyList);
			Vector2 nodeBottom = node.TransformPoint(new Vector2(0, node.height), this.cowboyList);
			Vector2 offset = (targetPoint - nodeBottom);
			float posY = this.cowboyList.scrollPane.posY;
			// Example: target y 600 and cell bottom y 900 give `offset.y` −300, so `end` is `posY`
			// + 300, which scrolls the content until the cell's bottom reaches 600.
			float end = (posY - (offset.y));
			DG.Tweening.Tweener tween = DOTween.To(new DOGetter<float>(() => {
				return this.cowboyList.scrollPane.posY;
			}), new DOSetter<float>((float x) => {
				// The scroll pane's own animation is turned off, because DOTween already moves the
				// position frame by frame.
				this.cowboyList.scrollPane.SetPosY(x, false);
			}), end, 1).SetTarget<DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions>>(this);
			if ((callback != null)) {
				tween.OnComplete<DG.Tweening.Tween>(callback);
			}
		}
		
		public static BattleUpgradeNode CreateInstance() {
			return ((BattleUpgradeNode)(UIPackage.CreateObject("EducationUI", "BattleUpgradeNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.bg = ((GGraph)(this.GetChildAt(0)));
			this.titleBg = ((GLabel)(this.GetChildAt(1)));
			this.closeButton = ((GButton)(this.GetChildAt(2)));
			// Children are bound by fixed index from 0 to 3; reordering them in the package breaks
			// these casts.
			this.cowboyList = ((GList)(this.GetChildAt(3)));
		}
	}
}

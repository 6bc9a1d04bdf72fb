/*
 * Moves a target `ObjectNode` along a path defined by a Spine animation. `Reload` rotates and
 * scales this node so the animation's path runs from the start point to the end point, then starts
 * the animation and returns how long it lasts. Each frame, `OnUpdate` copies the "locus1" bone's
 * position onto `obj`, until that time has passed. `Stop` detaches the target so the node can be
 * reused.
 */
namespace CommonUI {
	using FairyGUI;
	using FairyGUI.Utils;
	using Spine;
	using Spine.Unity;
	using UnityEngine;
	
	public partial class ObjectLocusNode : GComponent {
		/// <summary>
		/// The path length the animation covers at scale 1; the node is scaled by the real distance
		/// divided by this value.
		/// </summary>
		private const float distance = 1800;
		public ObjectNode obj;
		public bool isDone;
		public FairyGUI.GGraph graph;
		public const string URL = "ui://qplaitbvyecxta7o";
		
		SkeletonAnimation _locusSa;
		
		private float _delay;
		
		private float _currentDelay;
		
		/// <summary>
		/// The bone whose position drives the target; it is looked up as "locus1" whichever
		/// skeleton is loaded.
		/// </summary>
		Bone _locusBone;
		
		public float delay {
			get {
				return this._delay;
			}
		}
		
		public override void ConstructFromResource() {
			base.ConstructFromResource();
			Awake();
		}
		
		private void Awake() {
			this._locusSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("locus1", 1, this.graph);
			this._locusBone = this._locusSa.Skeleton.FindBone("locus1");
		}
		
		public override void Dispose() {
			OnDestroy();
			base.Dispose();
		}
		
		private void OnDestroy() {
			// The native object is detached from the graph before disposal, and the field is
			// cleared.
			this.graph.SetNativeObject(null);
			this.graph = null;
		}
		
		public float Reload(Vector2 startPos, Vector2 endPos, string animationName, string locusName = null) {
			if ((locusName == null)) {
				locusName = "locus1";
			}
			// The skeleton is rebuilt for every `Reload`, so `locusName` can choose a different
			// path asset each time.
			this._locusSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(locusName, 1, this.graph);
			this._locusBone = this._locusSa.Skeleton.FindBone("locus1");
			this._currentDelay = 0;
			this.isDone = false;
			Vector2 direction = (endPos - startPos);
			// Vector2.Angle has no sign, so the sign comes from direction.x. Example: a target
			// straight down gives angle 180 and rotation 0.
			float angle = Vector2.Angle(direction, Vector2.up);
			// For a target straight to the right, `direction` has x greater than 0 and the angle
			// is 90, which gives a rotation of 90.
			if ((direction.x > 0)) {
				this.rotation = (180 - angle);
			}
			else {
				this.rotation = -(180 - angle);
			}
			float distance = Vector2.Distance(startPos, endPos);
			// Example: endpoints 900 apart give a scale of 900 / 1800 = 0.5 on both axes.
			this.SetScale((distance / ObjectLocusNode.distance), (distance / ObjectLocusNode.distance));
			this.xy = startPos;
			this._delay = this._locusSa.setAnimation(animationName, false);
			// Two frames of `deltaTime` are added to the value `setAnimation` returns, so the
			// final bone position is still applied before `isDone` is set.
			this._delay += (UnityEngine.Time.deltaTime * 2);
			return this._delay;
		}
		
		protected override void OnUpdate() {
			base.OnUpdate();
			if (this.isDone || this.obj == null) {
				return;
			}
			// The bone's skeleton coordinates are converted to world space, then into the target's
			// node space, and used as the target's position.
			Vector3 localPoint = new Vector3(this._locusBone.WorldX, this._locusBone.WorldY);
			localPoint = GameObjectConvert.convertToWorldSpace(this._locusSa, localPoint);
			localPoint = FairyGUIConvert.convertToNodeSpace(this.obj, localPoint);
			this.obj.xy = localPoint;
			this._currentDelay += UnityEngine.Time.deltaTime;
			// Once the time since `Reload` reaches `_delay`, updates stop; `isDone` stays true
			// until the next `Reload` or `Stop`.
			if ((this._currentDelay >= this._delay)) {
				this.isDone = true;
			}
		}
		
		/// <summary>
		/// Clears the target so this node can be reused. isDone stays false; OnUpdate skips the
		/// node until a new obj is set.
		/// </summary>
		public void Stop() {
			this._currentDelay = 0;
			this.obj = null;
			this.isDone = false;
		}
		
		public static ObjectLocusNode CreateInstance() {
			return ((ObjectLocusNode)(UIPackage.CreateObject("CommonUI", "ObjectLocusNode")));
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.graph = ((FairyGUI.GGraph)(this.GetChildAt(0)));
		}
	}
}

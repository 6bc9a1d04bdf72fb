/*This is a generated file, you can modify all of this*/
using DG.Tweening;

namespace Battle{
	/// <summary>
	/// BadgeNode
	/// </summary>
	public class BadgeNode : FairyGUI.GComponent
	{
		public const string URL = "ui://14mji3uqjbtj1x";

		public FairyGUI.Controller status;
		public FairyGUI.GImage bg;
		public FairyGUI.GLoader iconNode;
		public FairyGUI.GGraph saNode;
		public BadgeNode()
		{
		}
		
		/// <summary>
		/// FairyGUI calls ConstructFromXML inside base.ConstructFromResource, so Awake runs after
		/// the child fields are bound.
		/// </summary>
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}
		
		public override void Dispose()
		{
			OnDestroy();
            base.Dispose();
		}
		private void Awake()
		{
		}
		private void OnDestroy()
		{
		}
		/// <summary>
		/// Hides the icon and plays "ui3" once on a skeleton inside saNode. A sequence on iconNode
		/// waits for the value setAnimation returns, then shows the icon again.
		/// </summary>
		public void PlayWinAin()
		{
			iconNode.visible = false;
     
			var sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_246", 2f, saNode);
            var duration = sa.setAnimation("ui3", false);
			
			var seq = FairyGUI.FairyGUIAction.CreateSequence(iconNode);
			seq.AppendInterval(duration);
			seq.AppendCallback(()=>{
				iconNode.visible=true;
			});
			
		}

		public static BadgeNode CreateInstance()
		{
			return (BadgeNode)FairyGUI.UIPackage.CreateObject("Battle", "BadgeNode");
		}

		/// <summary>
		/// Fields are bound by index; the direct casts throw if the package puts another object
		/// type at these positions.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.status = this.GetControllerAt(0);
			this.bg = (FairyGUI.GImage)this.GetChildAt(0);
			this.iconNode = (FairyGUI.GLoader)this.GetChildAt(1);
			this.saNode = (FairyGUI.GGraph)this.GetChildAt(2);
		}
	}
}

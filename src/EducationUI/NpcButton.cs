/*
 * Wraps an NPC button that binds its graph, a popup button and show/hide transitions by index, and
 * holds a HumanData reference that Dispose clears.
 */
namespace EducationUI
{
	/// <summary>
	/// Generated from FairyGUI Editor.
	/// 
	/// URL: ui://i5c3g3lss37zadiev
	/// </summary>
	public class NpcButton : FairyGUI.GButton
	{
		private HumanData _humanData;
		public FairyGUI.Controller status;
		public FairyGUI.GGraph npcGraph;
		public FairyGUI.GButton sayPopupsNode;
		public FairyGUI.Transition showPopupAnimation;
		public FairyGUI.Transition hidePopupAnimation;
		public const string URL = "ui://i5c3g3lss37zadiev";
		public HumanData humanData
		{
			get { return _humanData; }
			set
			{
				// Assigning the value already held returns without rewriting the field.
				if (this._humanData == value) {
					return;
				}
				this._humanData = value;
			}
		}


		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.Awake();
		}
		public override void Dispose()
		{
			this.OnDestroy();
			base.Dispose();
		}

		private void Awake()
		{

		}
		private void OnDestroy()
		{
			// Clears the reference through the property before the base class disposes the button.
			this.humanData =null;
		}

		public void ReloadTestUI(){
			// Shows or hides the popup through alpha (1 or 0) from CommonConfig.TestShowUI; the
			// node is not removed, only made transparent.
			sayPopupsNode.alpha=CommonConfig.TestShowUI?1:0;
		}

		public static NpcButton CreateInstance()
		{
			return (NpcButton)FairyGUI.UIPackage.CreateObject("EducationUI", "NpcButton");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The controller bound here is the one at index 1, not index 0.
			this.status = base.GetControllerAt(1);
			this.npcGraph = (FairyGUI.GGraph)base.GetChildAt(0);
			this.sayPopupsNode = (FairyGUI.GButton)base.GetChildAt(1);
			this.showPopupAnimation = base.GetTransitionAt(0);
			this.hidePopupAnimation = base.GetTransitionAt(1);
		}

	}
}

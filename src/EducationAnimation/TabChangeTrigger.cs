/*
 * Reports tab changes on the education page to the animation machine through OnTrigger, storing in
 * pageIndex how many tabs the page moved. Start records the current index and subscribes to the
 * page controller and to the postmanTrigger notification, which sets pageIndex to -1 before
 * firing. Stop undoes both subscriptions.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;
using UnityEngine;
using FairyGUI;

namespace EducationAnimation {
	public class TabChangeTrigger : Trigger{

		public int 			pageIndex;

		public TabChangeTrigger (){}

		public override void Start ()
		{
			
			pageIndex = EducationUI.EducationNode.educationNode.page.selectedIndex;
			EducationUI.EducationNode.educationNode.page.onChanged.Add (ChangeStatus);

			NotificationCenter.Default.Register ("postmanTrigger", this, (NotificationMessage msg) => {
				pageIndex = -1;
				OnTrigger ();
			});

		}

		public override void Stop ()
		{
			NotificationCenter.Default.RemoveRegister ("postmanTrigger", this);

			if(EducationUI.EducationNode.educationNode != null){
				EducationUI.EducationNode.educationNode.page.onChanged.Remove(ChangeStatus);
			}
		}

		public override void Update (float dt)
		{
			
		}

		private void ChangeStatus (EventContext context){

			Controller controller = context.sender as Controller;
			
			// Example: moving from tab 3 to tab 1 gives -2.
			pageIndex = controller.selectedIndex - controller.previsousIndex;
			
			EducationUI.EducationNode.educationNode.groundNode.removeTabBtnEvent ();

			OnTrigger ();
		}

	}//	
}//namespace

/*
 * Guide trigger checked on each RemindToSetForemanTriggerNotification. It fires on the manto tab
 * only if the configured manto is activated and its displayed product lines hold some product, the
 * configured save manto is still locked, and a foreman is assigned to the first manto. Triggered
 * starts false, so any failed step leaves it off.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class RemindToTouchMantoOreTrigger : GuideTrigger
{
    private const string RemindToSetForemanTriggerKey = "RemindToSetForemanTrigger";

    public RemindToTouchMantoOreTrigger()
    {
        NotificationCenter.Default.Register("RemindToSetForemanTriggerNotification", RemindToSetForemanTriggerKey, RemindToSetEvent);
    }

    void RemindToSetEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("RemindToSetForemanTriggerNotification", RemindToSetForemanTriggerKey, RemindToSetEvent);
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if(EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        IPopupWindow topWindow = GRoot.inst.GetTopWindow() as IPopupWindow;
        if(topWindow != null)
        {
            return;
        }
     
        int mantoId = this.GuideConfig.Trigger.MantoId;
        // Both configured manto ids must resolve to cached data, since this result and the
        // save-manto lookup below are used directly.
        MantoData mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(mantoId);

		// 没有解锁矿，就不判断了
		if (mantoData.Status != MantoStatus.Activate)
        {
            return;
        }
		if (!ObjectConvert.isNull(mantoData.displayProductLineDatas)) {
			long totalCount = 0;
			// Summing stops at the first positive total because only zero against nonzero matters;
			// a null list skips the product check entirely.
			foreach (ProductLineData oreLineData in mantoData.displayProductLineDatas) {
				totalCount += oreLineData.ProductCount;
				if (totalCount > 0)
				{
					break;
				}
			} 
			if (totalCount == 0)
			{
				return;
			}
		} 

		// 第二个矿没有解锁
		MantoData saveMantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(this.GuideConfig.Trigger.SaveMantoId);
		if (saveMantoData.Status != MantoStatus.Lock)
        {
            return;
        }
		
        ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(mantoData.id);
        if (foremanData == null)
        {
            return;
        }

        Triggered = EducationUI.EducationNode.educationNode.page.selectedPage == "manto";
    }

}

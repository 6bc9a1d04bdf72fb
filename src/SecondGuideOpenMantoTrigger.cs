/*
 * Guide trigger rechecked whenever a popup hides. It fires on the trade tab with no popup open,
 * and only if all of these hold: a locked manto exists whose first unlock cost is affordable, and
 * some order other than ore id 1 unlocks at exactly the user's level and cannot yet be filled. The
 * locked manto must also be unlockable at the user's level. Here the popup check uses PopupManager
 * rather than the FairyGUI root.
 */
using UnityEngine;
using GameLib.NotificationCenter;

public class SecondGuideOpenMantoTrigger : GuideTrigger
{
    private const string CheckCanUnlockMantoTriggerKey = "CheckCanUnlockMantoTrigger";

    public SecondGuideOpenMantoTrigger()
    {
        NotificationCenter.Default.Register("PopupWindowOnHideNotification", CheckCanUnlockMantoTriggerKey, TabChangeEvent);
    }

    private void TabChangeEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("PopupWindowOnHideNotification", CheckCanUnlockMantoTriggerKey, TabChangeEvent);
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if(EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        IPopupWindow topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
        if(topWindow != null)
        {
            return;
        }

        MantoData lookedMantoData = DataHandler<MantoDataHandler>.Instance.GetLockedMantoData();
        if (lookedMantoData == null)
        {
            return;
        }


        // 魔石不够
        int costId = lookedMantoData.unlockCostId;
        ObjectKeyCount costObject = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId);
        if (ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costObject) != ServerErrorCode.NoError)
        {
            return;
        }

        if(EducationUI.EducationNode.educationNode.page.selectedPage != "trade")
        {
            return;
        }

        int userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
        // 是否有这个等级的礼物订单
        OrderData orderData = DataHandler<OrderDataHandler>.Instance.GetOrderDatas().Find((x) => 
        {
            if (x.OreId == 1)
            {
                return false;
            }

            return x.UnlockLevel == userLevel;
        });

        if (orderData == null)
        {
            return;
        }

        ServerErrorCode errorCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(orderData.Request);
        // An order that can already be filled stops the guide; it runs only when the request is
        // short.
        if (errorCode == ServerErrorCode.NoError)
        {
            return;
        }

        // The final gate is whether the user's level allows the locked manto to be unlocked.
        Triggered = lookedMantoData.canUnlockByUserLevel;
    }
}

/*
 * Shows a mailbox popup that merges local and server mails into one sorted list. OnInit wires
 * rendering and starts two one-second pollers for VIP daily rewards, each of which stops itself
 * after sending its request. It registers reloads on both mail notifications and closes the window
 * on alliance join. It then shows local data and asks the server for the mailbox. Dispose removes
 * both timers and all three registrations.
 */
using UnityEngine;
using EmailUI;
using System.Collections.Generic;
using GameLib.NotificationCenter;
using FairyGUI;

public class EmailBoxWindow : PopupWindow<EmailBoxNode>
{
    BaseUISource _uiSource;
    /// <summary>
    /// Merged local and server mails in display order, rebuilt by reload; renderListItem reads it
    /// by index.
    /// </summary>
    List<EmailData> _emaildatas;
	public EmailBoxWindow():base()
    {
        _uiSource = new BaseUISource(true, "EmailUI");
        AddUISource(_uiSource);
        PackageName = "EmailUI";
        ResourceName = "EmailBoxNode";
    }

    protected override void OnInit()
    {
        base.OnInit();
        _emaildatas = new List<EmailData>();
        _mainNode.list.itemRenderer = renderListItem;
        _mainNode.background.title = Common.LocalizedStringForKey("Mailbox");

        // Polls every second until the handler allows the claim. The immediate call covers the
        // case where it is already allowed.
        Timers.inst.Add(1, 0, checkVipDailyReward);
        checkVipDailyReward();

        Timers.inst.Add(1, 0, checkVipCardDailyReward);
        checkVipCardDailyReward();

        NotificationCenter.Default.Register(EmailDataHandler.LocalEmailReload, this,
            (_) =>
            {
                reload();
            }
        );

        NotificationCenter.Default.Register(EmailDataHandler.MailReload, this,
            (_) =>
            {
                reload();
            }
        );

        NotificationCenter.Default.Register(Constants.AllianceJoinNotification, this, 
            msg =>
            {
                CloseBtnEvent();
            }
        );


        reload();
        // The server's mail box, which the list takes in as it comes (MailReload).
        DataHandler<EmailDataHandler>.Instance.webCheckMailBox();
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        Timers.inst.Remove(checkVipDailyReward);
        Timers.inst.Remove(checkVipCardDailyReward);

        NotificationCenter.Default.RemoveRegister(EmailDataHandler.LocalEmailReload, this);
        NotificationCenter.Default.RemoveRegister(EmailDataHandler.MailReload, this);
        NotificationCenter.Default.RemoveRegister(Constants.AllianceJoinNotification, this);
        base.Dispose();
    }

    void reload()
    {
        // Cleared before refilling from both handlers, so repeated reloads never duplicate
        // entries.
        _emaildatas.Clear();
        _emaildatas.AddRange(DataHandler<LocalEmailDataHandler>.Instance.getShowEmailList());
        _emaildatas.AddRange(DataHandler<EmailDataHandler>.Instance.getShowEmailList());
        // The final negation makes every key descending. New mails come first; ties go to
        // rewardStatus true first, then to the larger ObjectConvert.toInt(time). Example: both not
        // new, x rewardStatus true and y false gives 1 vs 0, so the result is -1 and x comes
        // first.
        _emaildatas.Sort((x, y) =>
            {
                var receive = x.isNew ? 1 : 0;
                var receive1 = y.isNew ? 1 : 0;
                var result = receive.CompareTo(receive1);
                if(result == 0)
                {
                    receive = x.rewardStatus ? 1 : 0;
                    receive1 = y.rewardStatus ? 1 : 0;
                }

                result = receive.CompareTo(receive1);
                if(result == 0)
                {
                    receive = ObjectConvert.toInt(x.time) > ObjectConvert.toInt(y.time) ? 1 : 0;
                    receive1 = ObjectConvert.toInt(y.time) > ObjectConvert.toInt(x.time) ? 1 : 0;
                }

                return -receive.CompareTo(receive1);
            }
        );
        _mainNode.list.numItems = _emaildatas.Count;
        // An empty merged list switches to the "none" page.
        _mainNode.status.selectedPage = _emaildatas.Count > 0 ? "show" : "none";
    }

    void checkVipDailyReward(object param = null)
    {
        if (!DataHandler<VipDataHandler>.Instance.CanCheckVipDailyReward)
        {
            return;
        }

        DataHandler<VipDataHandler>.Instance.WebVipDailyReward();
        // Removing the timer from inside its own callback means the request is sent at most once
        // per window.
        Timers.inst.Remove(checkVipDailyReward);
    }

    void checkVipCardDailyReward(object param = null)
    {
        if (!DataHandler<VipDataHandler>.Instance.CanCheckVipCardDailyReward)
        {
            return;
        }

        DataHandler<VipDataHandler>.Instance.WebVipCardDailyReward();
        Timers.inst.Remove(checkVipCardDailyReward);
    }

    void renderListItem(int index, GObject obj)
    {
        var node = obj as EmailBtnNode;
        node.emailData = _emaildatas[index];
    }
}

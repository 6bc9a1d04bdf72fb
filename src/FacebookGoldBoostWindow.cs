/*
 * Shows how Facebook friends raise the gold bonus. OnInit fills the description with the
 * configured per-friend percent and then calls reload. Reload shows the friend count against the
 * configured count, the per-friend percent and the total percent from FriendDataHandler, and
 * renders one list cell per friend. The invite button opens FacebookInviteWindow.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;
using UnityEngine;
using FairyGUI;
using FacebookUI;

public class FacebookGoldBoostWindow : PopupWindow<FacebookGoldBoostNode>
{
    BaseUISource _uiSource;
    List<FriendData> _friendDataList;

    public FacebookGoldBoostWindow()
    {
        _uiSource = new BaseUISource(true, "FacebookUI");
        this.AddUISource(_uiSource);
        this.PackageName = "FacebookUI";
        this.ResourceName = "FacebookGoldBoostNode";
    }

    protected override void OnInit()
    {
        base.OnInit();
        
        _mainNode.inviteBtn.onClick.Add(showInviteWindow);

        _mainNode.list.itemRenderer = listItemRenderer;

        var str = Common.LocalizedStringForKey("1 FRIENDS = [color=#FFA73B]{0}%[/color] MORE GOLD");//每1个好友奖励你{0}%的金条 
        _mainNode.desLabel.text =string.Format(str, ConfigHandler<CommonDataHandler>.Instance.fbFriendGoldBoostPercent); 
        reload();
    }

    public override void Dispose()
    {
        _mainNode.inviteBtn.onClick.Remove(showInviteWindow);
        base.Dispose();
    }

    void reload()
    {
        // The friend list is read once per reload, and the list renderer indexes this stored
        // reference.
        _friendDataList = DataHandler<FriendDataHandler>.Instance.FbFriendDatas;

        var friendCount = _friendDataList.Count;
        var safeFriendCount = ConfigHandler<CommonDataHandler>.Instance.fbFriendGoldBoostCount;

        var listNode = _mainNode.goldBoostInfoNode;

        var format = "[color=#F19E38]{0}[/color]/{1}";
        // For example, 3 friends with a configured count of 10 show a coloured 3 followed by /10.
        listNode.friendsCount.text =string.Format(format,friendCount, safeFriendCount);

        var multiplyValueFormat = "x {0}% =";
        listNode.multiplyValue.text = string.Format(multiplyValueFormat, ConfigHandler<CommonDataHandler>.Instance.fbFriendGoldBoostPercent);
        var totalValueFormat = "[color=#F19E38]{0}%[/color]";
        listNode.totalValue.text = string.Format(totalValueFormat, DataHandler<FriendDataHandler>.Instance.FbFriendGoldBoostPercent);
        _mainNode.list.numItems = _friendDataList.Count;
    }

    void listItemRenderer(int index, GObject obj)
    {
        var item = obj as FacebookGoldBoostCellNode;
        item.index = index;
        // Each cell also receives its index and the total friend count.
        item.reload(_friendDataList[index], _friendDataList.Count);
    }

    void showInviteWindow()
    {
        var window = new FacebookInviteWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }
}

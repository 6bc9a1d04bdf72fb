/*
 * Chat popup with global and alliance tabs, chosen through the status controller's "global" and
 * "alliance" pages. The info list is virtual: itemProvider picks a cell resource for each message
 * type and itemRenderer fills it, and both read _chatDatas, which reload swaps to the handler's
 * list for the current tab. Reload notifications refresh only when their own tab is active. An
 * alliance-info notification that finds no alliance shows an alert whose callback returns to the
 * global tab. Sending goes through ChatDataHandler, and the input is cleared afterwards.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using System.Collections.Generic;

public class ChatWindow : PopupWindow<ChatUI.ChatNode>
{
    BaseUISource _uiSource;
    List<ChatData> _chatDatas;

    public ChatWindow() : base()
    {
        _uiSource = new BaseUISource(true, "ChatUI");
        AddUISource(_uiSource);

        PackageName = "ChatUI";
        ResourceName = "ChatNode";
    }
    protected override void OnInit()
    {
        base.OnInit();

        _mainNode.sendBtn.onClick.Add(sendBtnEvent);
        _mainNode.worldBtn.onClick.Add(worldBtnEvent);
        _mainNode.clanBtn.onClick.Add(clanBtnEvent);

        _mainNode.infoList.itemRenderer = itemRenderer;
        // Set before numItems is assigned, so each row is created from the resource that matches
        // its message type.
        _mainNode.infoList.itemProvider = itemProvider;
        _mainNode.infoList.SetVirtual();

        NotificationCenter.Default.Register("ReloadAllianceChat", this, a => {
            if (_mainNode.status.selectedPage == "alliance")
            {
                reload();
            }
        });
        NotificationCenter.Default.Register("ReloadGlobalChat", this, a => {
            if (_mainNode.status.selectedPage == "global")
            {
                reload();
            }
        });
        NotificationCenter.Default.Register("AllianceGetInfoNotification", this, a =>
        {
            if (!DataHandler<AllianceDataHandler>.Instance.HadAlliance)
            {
                // The alert's callback switches back to the global tab.
                var window = new CommonUI.SimpleAlertWindow(Common.LocalizedStringForKey("clan", true), Common.LocalizedStringForKey("clanBeingKicked", true), ()=> {
                    this.worldBtnEvent();
                });
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
        });
        // Opens on the global tab, which fills _chatDatas before any row is rendered.
        worldBtnEvent();
        // 滑到最底部
        _mainNode.infoList.scrollPane.SetPosY(_mainNode.infoList.scrollPane.contentHeight, false);
    }
    public override void Dispose()
    {
        _uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("AllianceGetInfoNotification", this);
        NotificationCenter.Default.RemoveRegister("ReloadGlobalChat", this);
        NotificationCenter.Default.RemoveRegister("ReloadAllianceChat", this);
        base.Dispose();
    }
    /// <summary>
    /// The "system" and "systemForeman" types use plain-label cells and every other type uses the
    /// full information cell. This mapping must match itemProvider, or the casts yield null.
    /// </summary>
    void itemRenderer(int index, object obj)
    {
        var type = _chatDatas[index].Type;
        if (type == "system")
        {
            var node = obj as ChatUI.SystemChatNormalCellnode;
            node.normalLabel.text = _chatDatas[index].Msg;
        }
        else if (type == "systemForeman")
        {
            var node = obj as ChatUI.SystemChatSpecialCellnode;
            node.normalLabel.text = _chatDatas[index].Msg;
        }
        else
        {
            var node = obj as ChatUI.ChatInformationCellNode;
            node.reload(_chatDatas[index]);
        }
    }
    /// <summary>
    /// Returns the package resource URL for the row's type; the three branches mirror those in
    /// itemRenderer.
    /// </summary>
    string itemProvider(int index)
    {
        var type = _chatDatas[index].Type;
        if (type == "system")
        {
            return "ui://lh3tp0seilnw2h";
        }
        else if (type == "systemForeman")
        {
            return "ui://lh3tp0sefn3c2k";
        }
        else
        {
            return "ui://lh3tp0semyhy2e";
        }
    }
    void reload()
    {
        if (_mainNode.status.selectedPage == "global")
        {
            // _chatDatas refers to the handler's list, so its Count is read again on each reload.
            _chatDatas = ConfigHandler<ChatDataHandler>.Instance.GlobalChatDatas;
        }
        else
        {
            _chatDatas = ConfigHandler<ChatDataHandler>.Instance.AllianceChatDatas;
        }
        _mainNode.infoList.numItems = _chatDatas.Count;
        // This is the content left below the current scroll position, minus a fixed 950. For
        // example, contentHeight 3000 and posY 1500 give 550, so a list at least 550 high
        // auto-scrolls, while a user scrolled far up is not pulled down.
        float distance = _mainNode.infoList.scrollPane.contentHeight - _mainNode.infoList.scrollPane.posY - 950;
        // 滑到最底部
        if (distance <= _mainNode.infoList.height)
        {
            // Animated here, unlike tab switches and the initial open, which jump instantly.
            _mainNode.infoList.scrollPane.SetPosY(_mainNode.infoList.scrollPane.contentHeight, true);
        }
    }
    void sendBtnEvent()
    {
        var inputStr = _mainNode.inputLabel.text;
        var status = _mainNode.status.selectedPage;
        var error = ServerErrorCode.NO_ERROR;
        if (status == "global")
        {
            error = ConfigHandler<ChatDataHandler>.Instance.SendNormalChatMessageForGlobalChat(inputStr);
        }
        else
        {
            // Without an alliance the method returns early, so the typed text stays in the input.
            if (!DataHandler<AllianceDataHandler>.Instance.HadAlliance)
            {
                return;
            }
            error = ConfigHandler<ChatDataHandler>.Instance.SendNormalChatMessageForAllianceChat(inputStr);
        }

        // Errors go to PopupManager, and the input is cleared whether or not the send failed.
        if (error != ServerErrorCode.NO_ERROR)
        {
            PopupManager.ProcessErrorCode(error);
        }

        _mainNode.inputLabel.text = string.Empty;
    }
    void clanBtnEvent()
    {
        // If the system is locked, an alert describes the unlock condition. If it is unlocked but
        // the player has no alliance, a "noJoinClan" alert shows. Otherwise the alliance tab
        // opens.
        bool isOpen = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("alliance");
        if (!isOpen)
        {
            var title = Common.LocalizedStringForKey("clanUnlockTitle", true);
            var des = string.Empty;
            var unlockSystemId = "alliance";
            var exp = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockExp(unlockSystemId);
            var level = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel(unlockSystemId);
            var mantoId = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockMantoId(unlockSystemId);
            // With exp and level both nonzero, both appear in the text; with exp 0 and level 5,
            // the level-only text is used. A level of 0 falls back to the manto id text whatever
            // exp is.
            if (exp != 0 && level != 0)
            {
                des = string.Format(Common.LocalizedStringForKey("clanUnlockExp{0}Level{1}", true), ObjectConvert.toMPString(exp), level);
            }
            else if (exp == 0 && level != 0)
            {
                des = string.Format(Common.LocalizedStringForKey("clanUnlockLevel{0}", true), level);
            }
            else
            {
                des = string.Format(Common.LocalizedStringForKey("clanUnlockMantoID{0}", true), mantoId);
            }
            var window = new CommonUI.SimpleAlertWindow(title, des);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }
        else
        {
            if (!DataHandler<AllianceDataHandler>.Instance.HadAlliance)
            {
                var title = Common.LocalizedStringForKey("clan", true);
                var contet = Common.LocalizedStringForKey("noJoinClan", true);
                var window = new CommonUI.SimpleAlertWindow(title, contet);
                SingletonData<PopupManager>.Instance.ShowWindow(window);
                return;
            }
            _mainNode.status.selectedPage = "alliance";
            this.reload();
            // 滑到最底部
            _mainNode.infoList.scrollPane.SetPosY(_mainNode.infoList.scrollPane.contentHeight, false);
        }
    }
    void worldBtnEvent()
    {
        // The page is set before reload so that reload picks GlobalChatDatas.
        _mainNode.status.selectedPage = "global";
        this.reload();
        // 滑到最底部
        _mainNode.infoList.scrollPane.SetPosY(_mainNode.infoList.scrollPane.contentHeight, false);
    }
}

/*
 * Shows a popup that waits for the end of a raid battle. On init it subscribes to the
 * battle-result notification and then asks the raid data handler to end the raid. When the result
 * arrives, the raid id, stage id and win flag are copied from the request parameters into fields
 * and a result window is shown with them, after which this popup closes itself. Dispose removes
 * the subscription.
 */
using UnityEngine;

using FairyGUI;
using FairyGUIUtil;
using GameHTTP;
using GameLib.NotificationCenter;

using RaidUI;

public class RaidFightingWindow : PopupWindow<RaidFightingNode>
{
    private BaseUISource _uiSource;
    private int _raidId;
    private int _stageId;
    private bool _win;
    public RaidFightingWindow()
    {
        this._uiSource = new BaseUISource(true, "RaidUI");
        this.AddUISource(this._uiSource);
        PackageName = "RaidUI";
        ResourceName = "RaidFightingNode";
    }

    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("RaidBattleEndResult", this);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        CanAppQuit = false;
        NotificationCenter.Default.Register("RaidBattleEndResult", this, (NotificationMessage msg) =>
            {
                WebSocketRequest webSocket = msg.Source as WebSocketRequest;
                _raidId = DictionaryConvert.intValue(webSocket.Params, "raidId", 0);
                _stageId = DictionaryConvert.intValue(webSocket.Params, "stageId", 0);
                // Only a fightResult of exactly 1 counts as a win; a missing key reads as 0, which
                // is a loss.
                _win = DictionaryConvert.intValue(webSocket.Params, "fightResult", 0) == 1;
                BattleEndEvent(msg);
            });
        DataHandler<RaidDataHandler>.Instance.RaidEnd();
    }

    private void BattleEndEvent(NotificationMessage msg)
    {
        BattleOverUI.BattleRaidResultWindow win = new BattleOverUI.BattleRaidResultWindow(_raidId, _stageId, _win);
        SingletonData<PopupManager>.Instance.ShowWindow(win);
        CloseBtnEvent();
    }
}

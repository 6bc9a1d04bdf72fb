/*
 * Shows a cowboy piece popup. The page depends on whether the piece is a grade piece, and only
 * ordinary pieces get a details button leading to CowboyPreviewWindow. When a type is given, the
 * hire button just closes the window; otherwise it sends a compose request and turns itself off. A
 * successful CowboyPieceComposeResult refreshes the piece from the cache and shows the foreman
 * with the highest id in GetForemanWindow. The window then closes if no more can be composed, or
 * turns the hire button back on.
 */
using CommonUI;
using CowboyPieceUI;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;

public class CowboyPieceWindow : PopupWindow<CowboyPiecePopupNode>
{
    private BaseUISource _uiSource;

    private CowboyPieceData _data;

    /// <summary>
    /// A non-null value (CheckInfoWindow passes "yes") turns the hire button into an OK button that
    /// only closes.
    /// </summary>
    private string _type;

    public CowboyPieceWindow(CowboyPieceData data)
    {
        _uiSource = new BaseUISource(true, "CowboyPieceUI");
        AddUISource(_uiSource);
        PackageName = "CowboyPieceUI";
        ResourceName = "CowboyPiecePopupNode";
        _data = data;
    }

    public CowboyPieceWindow(CowboyPieceData data, string type)
    {
        _uiSource = new BaseUISource(true, "CowboyPieceUI");
        AddUISource(_uiSource);
        PackageName = "CowboyPieceUI";
        ResourceName = "CowboyPiecePopupNode";
        _type = type;
        _data = data;
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.mainNode.reload(_data);
        if (_data.IsGradePiece)
        {
            _mainNode.mainNode.type.selectedPage = "cowboyGradePiece";
        }
        else
        {
            _mainNode.mainNode.type.selectedPage = "cowboyPiece";
            // Grade pieces get no details handler, so their details button does nothing.
            _mainNode.mainNode.detailsBtn.onClick.Add(detailBtnEvent);
        }
        if (_type != null)
        {
            _mainNode.mainNode.hireBtn.type.selectedPage = "ok";
            _mainNode.mainNode.hireBtn.enoughStatus.selectedPage = "YES";
            _mainNode.mainNode.hireBtn.onClick.Add(CloseBtnEvent);
        }
        else
        {
            _mainNode.mainNode.hireBtn.onClick.Add(hireBtnEvent);
        }
        NotificationCenter.Default.Register("CowboyPieceComposeResult", this, delegate(NotificationMessage msg)
        {
            HTTPMessage httpMessage = msg.UserInfo as HTTPMessage;
            // Only successful results are acted on, and the handler does not check which piece id
            // was composed.
            if (httpMessage.ErrorCode == ServerErrorCode.NONE)
            {
                if (_data != null)
                {
                    // The piece is re-read from the cache by id, so its count and CanCompose
                    // reflect the compose.
                    _data = DataHandler<CowboyPieceDataHandler>.Instance.GetCacheData(_data.Id);
                    _mainNode.mainNode.reload(_data);
                    if (!_data.IsGradePiece)
                    {
                        // After a compose, the foreman with the highest id is shown in
                        // GetForemanWindow; nothing is shown if there is none.
                        ForemanData maxIdForemanData = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
                        if (maxIdForemanData != null)
                        {
                            GetForemanWindow popupInstance = new GetForemanWindow(maxIdForemanData, true);
                            SingletonData<PopupManager>.Instance.ShowWindow(popupInstance);
                        }
                    }
                    else
                    {
                        ForemanData maxIdForemanData = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
                        if (maxIdForemanData != null)
                        {
                            GetForemanWindow popupInstance = new GetForemanWindow(maxIdForemanData, true);
                            SingletonData<PopupManager>.Instance.ShowWindow(popupInstance);
                        }
                    }
                    // When nothing more can be composed the window closes; otherwise the hire
                    // button, turned off in hireBtnEvent, is turned back on.
                    if (!_data.CanCompose)
                    {
                        CloseBtnEvent();
                    }
                    else
                    {
                        _mainNode.mainNode.hireBtn.touchable = true;
                    }
                }
            }
        });
    }

    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("CowboyPieceComposeResult", this);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void hireBtnEvent()
    {
        // Touchability serves as a busy flag: while a compose request waits for its result,
        // further clicks are ignored.
        if (!_mainNode.mainNode.hireBtn.touchable)
        {
            return;
        }
        ServerErrorCode serverErrorCode = DataHandler<CowboyPieceDataHandler>.Instance.WebCompose(_data.Id);
        if (serverErrorCode != 0)
        {
            // On an error the button stays touchable so the player can try again.
            PopupManager.ProcessErrorCode(serverErrorCode);
        }
        else
        {
            _mainNode.mainNode.hireBtn.touchable = false;
        }
    }

    private void detailBtnEvent()
    {
        // Opens a preview of the foreman that this piece belongs to.
        showWindow(_data.ForemanConfig);
    }

    private void showWindow(ForemanConfig data)
    {
        CowboyPreviewWindow popupInstance = new CowboyPreviewWindow(data);
        SingletonData<PopupManager>.Instance.ShowWindow(popupInstance);
    }
}

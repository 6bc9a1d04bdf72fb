/// <summary>
/// Buttons of a simple alert: one ok button (OnlyOkBtn, OnlyConfirm, Single) or ok and cancel
/// (ConfirmBtn, OkCancel, Double).
/// </summary>
public enum SimpleAlertWindowType
{
    OnlyOkBtn,
    OnlyConfirm = OnlyOkBtn,
    Single = OnlyOkBtn,
    ConfirmBtn,
    OkCancel = ConfirmBtn,
    Double = ConfirmBtn,
}

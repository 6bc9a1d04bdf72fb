/// <summary>
/// A trade card's confirm button was pressed.
/// </summary>
public delegate void OnTradeConfirm(EducationUI.TradeCellNode cellNode);

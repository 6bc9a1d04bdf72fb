/// <summary>
/// A trade card finished its confirm animation on the last trade.
/// </summary>
public delegate void OnTradeConfirmEnd(EducationUI.TradeCellNode cellNode);

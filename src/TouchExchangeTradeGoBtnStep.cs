/// <summary>
/// Finds the trade cell on the trade tab, puts the touch gesture on its confirm button and locks
/// the trade list; if no trade cell exists, the step ends instead.
/// </summary>
public class TouchExchangeTradeGoBtnStep : NPCGuideStep
{	
	public override void StepProcess ()
	{
		base.StepProcess ();

		var mTradeNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("trade") as EducationUI.TradeNode;
		EducationUI.TradeCellNode mTradeCellNode = mTradeNode.GetTradeCellNode();

		if (mTradeCellNode == null) 
		{
			this.StepEnd();
			return;
		}
		// 触发按钮
		var mConfirmBtn = mTradeCellNode.confirmButton;
		this.SetGestures(mConfirmBtn, mConfirmBtn);

		// 位置锁死
		_mainList = mTradeNode.list;
		this.ForbiddenTouchEffect(_mainList);
	}
}

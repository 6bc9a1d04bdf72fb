/// <summary>
/// Finds the trade cell on the trade tab, puts the touch gesture on its confirm button and locks
/// the trade list; with no trade cell, the step ends instead.
/// </summary>
public class TouchOrderStep : NPCGuideStep
{	
	public override void StepProcess ()
	{
		base.StepProcess ();

		var mTradeNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("trade") as EducationUI.TradeNode;
		EducationUI.TradeCellNode mTradeCellNode = mTradeNode.GetTradeCellNode();

		if (mTradeCellNode == null) {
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

/*
 * Plays the login-reward dollar flight and then closes itself. The constructor saves the modal
 * layer's alpha and sets no background dimming; OnShown starts the flight from the given position
 * to the status bar's dollar icon. When the flight time has passed, the saved alpha is restored,
 * LoginRewardNodeWindowCloseNotification is posted and the window closes.
 */
using UnityEngine;
using DG.Tweening;
using GameLib.NotificationCenter;
using EducationUI;
using FairyGUI;

public class LoginRewardNodeWindow : PopupWindow<EducationUI.LoginRewardNode>
{
	public static string LoginRewardNodeWindowCloseNotification = "LoginRewardNodeWindowCloseNotification";

	private Vector2 _pos;
	private float _oldAlpha;

	public LoginRewardNodeWindow (Vector2 pos)
	{
		PackageName = "EducationUI";
		ResourceName = "LoginRewardNode";
		_oldAlpha = GRoot.inst.modalLayer.alpha;
		BackgroundAlpha = 0f;
		_pos = pos;
	}

	#region Override

	protected override void OnShown ()
	{
		base.OnShown ();

		FacebookLoginReward ();
	}

	protected override void OnInit ()
	{
		base.OnInit ();
		CanAppQuit = false;
		ProhibitAppQuit = false;
	}

	public override void CloseBtnEvent ()
	{
		base.CloseBtnEvent ();

	}

	public override void Dispose ()
	{
		base.Dispose ();

	}
		
	#endregion

	#region Public method

	public void FacebookLoginReward ()
	{
		var startPos = _pos;
		// The target is the dollar icon's local origin converted into EducationNode coordinates.
		var endPos = EducationNode.educationNode.statusNode.dollar.TransformPoint (Vector2.zero, EducationNode.educationNode);
		var costTime = EducationNode.educationNode.TradeRewardAnimation (startPos, endPos, ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig ("resource", 2), 10);
        Sequence mySequence = this.CreateSequence ();
        mySequence.AppendInterval (costTime);
        mySequence.OnComplete (CompleteAnimation);
    }

    private void CompleteAnimation ()
    {
		GRoot.inst.modalLayer.alpha = _oldAlpha;
        NotificationCenter.Default.Post (LoginRewardNodeWindowCloseNotification);
        CloseBtnEvent ();
    }
    #endregion
}

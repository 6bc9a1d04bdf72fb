/*
 * Feedback popup that shows the app version and the player's hashId, and opens an external
 * community page in the browser when its button is tapped.
 */
using UnityEngine;

public class FeedbackNodeWindow : PopupWindow < FeedbackUI.FeedbackNode >
{
    private BaseUISource _uiSource;
    public FeedbackNodeWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "FeedbackUI" });
        AddUISource(_uiSource);
        PackageName = "FeedbackUI";
        ResourceName = "FeedbackNode";
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        CanAppQuit = true;
        ProhibitAppQuit = true;
        // Both labels are built from fixed, unlocalised prefixes: "VERSION:" followed by
        // Application.version, and "ID:" followed by the user's hashId.
        _mainNode.versionLabel.text = string.Format("VERSION:{0}", Application.version);
        _mainNode.idLabel.text = string.Format("ID:{0}", DataHandler < UserDataHandler > .Instance.GameUserData.hashId);
        _mainNode.communityBtn.onClick.Add(CommunityBtnEvent);
    }

    private void CommunityBtnEvent()
    {
        // Application.OpenURL hands the address to the platform, which opens it outside the game.
        Application.OpenURL("https://community.example/groups/players/");
    }
}

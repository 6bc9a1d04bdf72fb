/// <summary>
/// The hand half of the generated message DailyQuestsConfig (src/DailyQuestsConfig.g.cs).
/// </summary>
public sealed partial class DailyQuestsConfig
{
    /// <summary>The localization key of the quest's text; the cell localizes it on each reload.</summary>
    public string GetShowDesc
    {
        get { return Desc; }
    }

    /// <summary>
    /// The handler calls this on a language change; the config keeps no localized text (GetShowDesc
    /// is a key), so there is nothing to rebuild.
    /// </summary>
    public void ChangeLanguage()
    {
    }
}

/// <summary>
/// Dialogue step that adds nothing to NPCDialogueStep and uses its behaviour unchanged.
/// </summary>
public class DailyRewardLastStep : NPCDialogueStep
{
}

namespace EducationUI
{
    /// <summary>
    /// Phase of the unlock-system effect; Init and INIT are one state.
    /// </summary>
    public enum UnlockEffectStatus
    {
        None,
        Init,
        INIT = Init,
        Prepare,
        UnlockTab,
        GuideClick,
        UnlockScreen,
        Over,
    }
}

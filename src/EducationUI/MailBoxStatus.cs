namespace EducationUI
{
    /// <summary>
    /// State of the mailbox on the ground.
    /// </summary>
    public enum MailBoxStatus
    {
        None,
        Delivery,
        HaveEmail,
        NoEmailChoose,
        HaveEmailChoose,
    }
}

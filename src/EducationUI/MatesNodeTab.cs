namespace EducationUI
{
    /// <summary>
    /// Tab of the mates node; Manage is the friends tab under the ground node's name for it.
    /// </summary>
    public enum MatesNodeTab
    {
        Friends,
        Manage = Friends,
        AllianceActivity,
        AllianceApplicants,
        AllianceShop,
    }
}

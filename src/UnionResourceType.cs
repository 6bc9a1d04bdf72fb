/// <summary>
/// Resource ids of the alliance; the contribution the train orders show is the honor resource.
/// </summary>
public class UnionResourceType
{
    public const int Contribution = ResourceData.ResourceHonor;
}

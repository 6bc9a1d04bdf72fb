/// <summary>
/// Resource ids under the champion board's names; the ids are ResourceData's.
/// </summary>
public class PresetResourceType
{
    public const int Ticket = ResourceData.ResourceTicket;
}

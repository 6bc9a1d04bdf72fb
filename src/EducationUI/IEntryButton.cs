/// <summary>
/// A button of the entry combo box, reloaded with the box that holds it.
/// </summary>
public interface IEntryButton
{
    void Reload(EducationUI.EntryComboBox node);
}

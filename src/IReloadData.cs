using System.Collections.Generic;

/// <summary>
/// A data object that reads its fields from the server's dictionary.
/// </summary>
public interface IReloadData
{
    void ReloadData(Dictionary<string, object> data);
}

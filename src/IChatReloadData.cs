using System.Collections.Generic;

/// <summary>
/// A chat data object that keeps and reads the chat server's dictionary.
/// </summary>
public interface IChatReloadData
{
    Dictionary<string, object> Data { get; }
    void ReloadData(Dictionary<string, object> data);
}

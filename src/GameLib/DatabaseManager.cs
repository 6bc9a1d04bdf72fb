using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The local store of the DB save type: each key holds one value written as JSON, and the whole
/// store is kept in one file under persistentDataPath, rewritten on every change.
/// </summary>
public sealed class DatabaseManager : SingletonData<DatabaseManager>
{
    private const string FileName = "GameDatabase.json";

    private Dictionary<string, string> _tables;

    private string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, FileName); }
    }

    /// <summary>
    /// The stored value read back as T; a missing key or JSON that does not fit T gives
    /// default(T).
    /// </summary>
    public T GetValueByDeserialize<T>(string key)
    {
        string json;
        if (string.IsNullOrEmpty(key) || !Tables().TryGetValue(key, out json))
        {
            return default(T);
        }
        try
        {
            return JsonParse.DeserializeObject<T>(json);
        }
        catch
        {
            Debug.LogError("DatabaseManager key " + key + " json: " + json);
            return default(T);
        }
    }

    /// <summary>
    /// Writes the value as JSON under the key and saves the store; a null value removes the key.
    /// </summary>
    public void SetValueBySerialize(string key, object value)
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        if (value == null)
        {
            Tables().Remove(key);
        }
        else
        {
            Tables()[key] = JsonParse.SerializeObject(value);
        }
        Save();
    }

    /// <summary>
    /// Empties the store and deletes its file.
    /// </summary>
    public void Drop()
    {
        _tables = new Dictionary<string, string>();
        if (File.Exists(FilePath))
        {
            File.Delete(FilePath);
        }
    }

    private Dictionary<string, string> Tables()
    {
        if (_tables != null)
        {
            return _tables;
        }
        _tables = new Dictionary<string, string>();
        if (File.Exists(FilePath))
        {
            Dictionary<string, object> stored = JsonParse.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath));
            if (stored != null)
            {
                foreach (var pair in stored)
                {
                    _tables[pair.Key] = ObjectConvert.toString(pair.Value, null);
                }
            }
        }
        return _tables;
    }

    private void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllText(FilePath, JsonParse.SerializeObject(_tables));
    }
}

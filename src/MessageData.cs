using System.Collections.Generic;

/// <summary>
/// A tree of "something new to look at" flags kept in the message handler's saved user data: a
/// node's dictionary holds its flag under "has" and its children under "data", keyed by their
/// key. The tree writes into the dictionary it was given, so saving that dictionary keeps it.
/// GetViewData refreshes a node with children from them: it has something to view while any
/// child has.
/// </summary>
public class MessageData
{
	public const string HasKey = "has";
	public const string DataKey = "data";

	private Dictionary<string, object> _data;
	private Dictionary<string, MessageData> _children = new Dictionary<string, MessageData>();

	/// <summary>
	/// The key this node stands under in its parent; null for the root.
	/// </summary>
	public string key { get; private set; }

	public bool has
	{
		get { return DictionaryConvert.boolValue(_data, HasKey, false); }
		private set { _data[HasKey] = value; }
	}

	public MessageData()
	{
		_data = new Dictionary<string, object>();
	}

	private MessageData(string key, Dictionary<string, object> data)
	{
		this.key = key;
		ReloadData(data);
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		_data = data ?? new Dictionary<string, object>();
		_children.Clear();
		Dictionary<string, object> children = DictionaryConvert.dictionaryValue(_data, DataKey, null);
		if (children == null)
		{
			return;
		}
		foreach (KeyValuePair<string, object> kvp in children)
		{
			Dictionary<string, object> childData = ObjectConvert.toDictionary(kvp.Value);
			if (childData == null)
			{
				continue;
			}
			// A reloaded child may come back as a new dictionary; store it so later writes land in
			// the saved tree.
			_children[kvp.Key] = new MessageData(kvp.Key, childData);
		}
		foreach (KeyValuePair<string, MessageData> kvp in _children)
		{
			children[kvp.Key] = kvp.Value._data;
		}
	}

	public bool HasMessageData(string childKey)
	{
		return _children.ContainsKey(childKey);
	}

	/// <summary>
	/// The child under childKey, made (with nothing to view) when it is not there yet.
	/// </summary>
	public MessageData GetMessageData(string childKey)
	{
		MessageData child;
		if (_children.TryGetValue(childKey, out child))
		{
			return child;
		}
		Dictionary<string, object> children = DictionaryConvert.dictionaryValue(_data, DataKey, null);
		if (children == null)
		{
			children = new Dictionary<string, object>();
			_data[DataKey] = children;
		}
		Dictionary<string, object> childData = new Dictionary<string, object>();
		children[childKey] = childData;
		child = new MessageData(childKey, childData);
		_children[childKey] = child;
		return child;
	}

	/// <summary>
	/// Marks this node as having something to view.
	/// </summary>
	public void AddViewMessage()
	{
		has = true;
	}

	/// <summary>
	/// Marks this node as viewed.
	/// </summary>
	public void ViewMessage()
	{
		has = false;
	}

	/// <summary>
	/// True while there is something to view here; a node with children takes it from them.
	/// </summary>
	public bool GetViewData()
	{
		if (_children.Count > 0)
		{
			bool childHas = false;
			foreach (MessageData child in _children.Values)
			{
				if (child.GetViewData())
				{
					childHas = true;
				}
			}
			has = childHas;
		}
		return has;
	}
}

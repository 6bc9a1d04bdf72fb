/*
 * Passes every key and value of the dictionary, in enumeration order, to
 * ModuleManager.Instance.SetValueBySerialize.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

public static class SDataHandler
{
	public static void ImportValue(Dictionary<string, object> data)
	{
		foreach (var item in data)
		{
			ModuleManager.Instance.SetValueBySerialize(item.Key.ToString(), item.Value);
		}
	}
}

/*
 * Holds one public string constant whose value equals its own name.
 */
using UnityEngine;

namespace TestUI
{
	public class TestNotification
	{
		public const string CopyUserId = "CopyUserId";
	}
}

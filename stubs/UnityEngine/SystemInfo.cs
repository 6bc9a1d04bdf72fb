// Stands in for the Unity engine: SystemInfo, answered from this machine.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine {
	public static class SystemInfo {
		public static string deviceModel {
			get { return Environment.MachineName + " (" + RuntimeInformation.OSArchitecture + ")"; }
		}

		public static string operatingSystem {
			get { return RuntimeInformation.OSDescription; }
		}
	}
}

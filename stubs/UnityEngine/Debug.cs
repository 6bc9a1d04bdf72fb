// Stands in for the Unity engine: Debug and its logger, writing to the console.
using System;

namespace UnityEngine {
	public enum LogType {
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public interface ILogger {
		bool logEnabled { get; set; }
		LogType filterLogType { get; set; }
	}

	internal class Logger : ILogger {
		public bool logEnabled { get; set; } = true;
		public LogType filterLogType { get; set; } = LogType.Log;

		/// <summary>As in the player: Exception always passes, others up to filterLogType
		/// (Error &lt; Assert &lt; Warning &lt; Log).</summary>
		public bool IsLogTypeAllowed(LogType logType) {
			if (!logEnabled) {
				return false;
			}
			if (logType == LogType.Exception || filterLogType == LogType.Exception) {
				return true;
			}
			return logType <= filterLogType;
		}

		public void Log(LogType logType, object message) {
			if (!IsLogTypeAllowed(logType)) {
				return;
			}
			string text = message == null ? "Null" : message.ToString();
			switch (logType) {
				case LogType.Log:
					Console.WriteLine(text);
					break;
				case LogType.Warning:
					Console.WriteLine("Warning: " + text);
					break;
				default:
					Console.WriteLine(logType + ": " + text);
					break;
			}
		}
	}

	public static class Debug {
		private static readonly Logger logger = new Logger();

		public static ILogger unityLogger {
			get { return logger; }
		}

		public static void Log(object message) {
			logger.Log(LogType.Log, message);
		}

		public static void LogFormat(string format, params object[] args) {
			logger.Log(LogType.Log, string.Format(format, args));
		}

		public static void LogWarning(object message) {
			logger.Log(LogType.Warning, message);
		}

		public static void LogWarningFormat(string format, params object[] args) {
			logger.Log(LogType.Warning, string.Format(format, args));
		}

		public static void LogError(object message) {
			logger.Log(LogType.Error, message);
		}

		/// <summary>How the loop reports an exception thrown by a script.</summary>
		internal static void LogException(Exception exception) {
			logger.Log(LogType.Exception, exception);
		}
	}
}

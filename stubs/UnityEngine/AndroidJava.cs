// Stands in for the Unity engine: AndroidJavaClass/AndroidJavaObject. There is no Java VM here; the
// default java.util.Locale and java.util.TimeZone are answered from this machine's culture and time
// zone, and any other class or method fails as a missing Java class does.
using System;
using System.Globalization;

namespace UnityEngine {
	public class AndroidJavaException : Exception {
		public AndroidJavaException(string message) : base(message) {
		}
	}

	public class AndroidJavaObject : IDisposable {
		internal readonly string className;
		private readonly object target;

		internal AndroidJavaObject(string className, object target) {
			this.className = className;
			this.target = target;
		}

		/// <summary>
		/// Arguments are ignored here, so a Locale call such as getDisplayName(inLocale) gives the
		/// same English text it gives with no argument; Unity passes them on to the Java method.
		/// </summary>
		public T Call<T>(string methodName, params object[] args) {
			CultureInfo culture = target as CultureInfo;
			if (culture != null) {
				return (T)(object)LocaleCall(culture, methodName);
			}
			TimeZoneInfo zone = target as TimeZoneInfo;
			if (zone != null) {
				return (T)TimeZoneCall(zone, methodName);
			}
			throw NoMethod(methodName);
		}

		internal AndroidJavaException NoMethod(string methodName) {
			return new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}

		/// <summary>java.util.Locale's answers; a culture without a region has an empty country.</summary>
		private string LocaleCall(CultureInfo culture, string methodName) {
			RegionInfo region = null;
			if (culture.Name.Contains("-")) {
				try {
					region = new RegionInfo(culture.Name);
				} catch (ArgumentException) {
					region = null;
				}
			}
			bool invariant = culture.Equals(CultureInfo.InvariantCulture);
			CultureInfo neutral = invariant ? new CultureInfo("en") : (culture.IsNeutralCulture ? culture : culture.Parent);
			switch (methodName) {
				case "getLanguage":
					return neutral.TwoLetterISOLanguageName;
				case "getISO3Language":
					return neutral.ThreeLetterISOLanguageName;
				case "getCountry":
					return region != null ? region.TwoLetterISORegionName : "";
				case "getISO3Country":
					return region != null ? region.ThreeLetterISORegionName : "";
				case "getDisplayLanguage":
					return neutral.EnglishName;
				case "getDisplayCountry":
					return region != null ? region.EnglishName : "";
				case "getDisplayName":
					return region != null ? neutral.EnglishName + " (" + region.EnglishName + ")" : neutral.EnglishName;
			}
			throw NoMethod(methodName);
		}

		/// <summary>java.util.TimeZone's answers: the raw offset in milliseconds, without daylight saving.</summary>
		private object TimeZoneCall(TimeZoneInfo zone, string methodName) {
			switch (methodName) {
				case "getRawOffset":
					return (int)zone.BaseUtcOffset.TotalMilliseconds;
				case "getDisplayName":
					return zone.StandardName;
			}
			throw NoMethod(methodName);
		}

		/// <summary>
		/// Empty here; Unity's Dispose releases the object's Java reference.
		/// </summary>
		public void Dispose() {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className, null) {
			if (className != "java.util.Locale" && className != "java.util.TimeZone") {
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			}
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			if (methodName == "getDefault" && typeof(T) == typeof(AndroidJavaObject)) {
				object target = className == "java.util.Locale" ? (object)CultureInfo.CurrentCulture : TimeZoneInfo.Local;
				return (T)(object)new AndroidJavaObject(className, target);
			}
			throw NoMethod(methodName);
		}

		public void CallStatic(string methodName, params object[] args) {
			throw NoMethod(methodName);
		}

		/// <summary>
		/// Every field read throws here, even one the Java class has, such as Locale.US; Unity
		/// returns the field's value.
		/// </summary>
		public T GetStatic<T>(string fieldName) {
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}
	}
}

/*
 * Loads module.json into two registries, config handlers and per-module data handlers, and then
 * sends server, cache, sync, reload and language events to them by module list. OnInit must run
 * before OnLoadConfig, which rebuilds both registries. Every later lookup reads the "config"
 * section of the loaded file, whose keys such as import, client and sync each hold a list of
 * module names. Methods that index _dataHandlers by module name need that name to have been listed
 * when the config was loaded. Static helpers at the end derive a device identifier and fall back
 * to a GUID kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using GameHTTP;

public sealed class ModuleManager:ConfigHandler<ModuleManager>
{
	/// <summary>
	/// Suffix added to a capitalised module name to form the data handler type name. For example,
	/// unlockSystem becomes UnlockSystemDataHandler.
	/// </summary>
	public const string ModuleClassExtension = "DataHandler";

	public const string ModuleKeyServer = "server";
	public const string ModuleKeyClient = "client";
	public const string ModuleKeyImport = "import";
	public const string ModuleKeySync = "sync";
	public const string ModuleKeyUserDefaults = "userDefaults";
	public const string ModuleNameProductLine = "productLine";

	/// <summary>
	/// SetObjects applies these modules first. It skips them when they appear again in the import
	/// list, so each one gets SetCacheData only once.
	/// </summary>
	public List<string> BaseModules = new List<string>() { "unlockSystem", "giftPack" };

	Dictionary<string, IConfigHandler> _configHandlers;
	public Dictionary<string, IConfigHandler> configHandlers
	{
		get { return _configHandlers; }
	}

	Dictionary<string, IDataHandler> _dataHandlers;

	/// <summary>
	/// In-memory store behind GetValueByDeserialize and SetValueBySerialize. This class never
	/// writes it anywhere else.
	/// </summary>
	Dictionary<string, System.Object> _userData = new Dictionary<string, object>();

	protected override void OnInit()
	{
		_configRelativeURL = "module.json";
		_configHandlers = new Dictionary<string, IConfigHandler>();
		_dataHandlers = new Dictionary<string, IDataHandler>();
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);

		// Both registries are cleared before they are rebuilt, so a reload drops handlers that are
		// no longer listed. The TryGetValue check skips repeated names, because Dictionary.Add
		// throws on a duplicate key.
		_configHandlers.Clear();
		var handlers = _config.listValue<string, object>("handler");
		foreach(var _handler in handlers)
		{
			var handler = _handler.toString();
			IConfigHandler configHandler;
			if(_configHandlers.TryGetValue(handler, out configHandler))
			{
				continue;
			}

			// Handler entries are type names resolved with Type.GetType. Each must resolve to a
			// loaded type that exposes a static Instance property.
			var classType = System.Type.GetType(handler);
			var instance = classType.getStaticProperty<IConfigHandler>("Instance");
			_configHandlers.Add(handler, instance);
		}

		_dataHandlers.Clear();
		// Each config key maps to a list of module names. A module listed under several keys gets
		// a single handler, shared by all of those lists.
		var configs = _config.dictionaryValue<string, System.Object>("config");
		foreach(var item in configs)
		{
			var values = item.Value.toList();
			foreach(var _value in values)
			{
				var value = _value.toString();
				IDataHandler dataHandler;
				if(_dataHandlers.TryGetValue(value, out dataHandler))
				{
					continue;
				}

				// Only the first letter is upper-cased, so "giftPack" becomes "GiftPack" and the
				// type looked up is GiftPackDataHandler. An empty name makes Substring(0, 1)
				// throw.
				var className = value.Substring(0, 1).ToUpper() + value.Substring(1);
				var classType = System.Type.GetType(className + ModuleClassExtension);
				var instance = classType.getStaticProperty<IDataHandler>("Instance");
				_dataHandlers.Add(value, instance);
			}
		}
	}

	/// <summary>
	/// Returns the list stored under key in the "config" section. IsClientModule and IsImportModule
	/// test membership against it.
	/// </summary>
	public List<System.Object> GetModules(string key)
	{
		var configs = _config.dictionaryValue<string, System.Object>("config");
		var modules = configs.listValue<string, System.Object>(key);
		return modules;
	}

	public bool IsClientModule(string key)
	{
		var list = GetModules(ModuleKeyClient);
		return list.Contains(key);
	}

	public bool IsImportModule(string key)
	{
		var list = GetModules(ModuleKeyImport);
		return list.Contains(key);
	}

	public void ImportServerData(Dictionary<string, System.Object> data)
	{
		// Stores userId only when it is present, and stores the "user" dictionary, or an empty one
		// when absent. Only userData entries whose keys are import modules are passed to
		// SDataHandler. Server status is then reloaded from the top-level server section.
		var userData = data.dictionaryValue<string, System.Object>("userData");

		System.Object userId;
		if(userData.TryGetValue("userId", out userId))
		{
			DatabaseManager.Instance.SetValueBySerialize("userId", userId);
		}

		var user = userData.dictionaryValue<string, System.Object>("user", new Dictionary<string, System.Object>());
		DatabaseManager.Instance.SetValueBySerialize("localUser", user);

		var dic = new Dictionary<string, System.Object>();
		foreach(var item in userData)
		{
			if(IsImportModule(item.Key))
			{
				dic.Add(item.Key, item.Value);
			}
		}
		SDataHandler.ImportValue(dic);

		ServerManager.Instance.ReloadServerStatus(data.dictionaryValue<string, System.Object>(ModuleManager.ModuleKeyServer));
	}

	public Dictionary<string, System.Object> GetValueByDeserialize(string key)
	{
		// A null or empty key returns null without touching the store.
		if(string.IsNullOrEmpty(key))
		{
			return null;
		}

		return _userData.dictionaryValue<string, System.Object>(key);
	}

	public void SetValueBySerialize(string key, System.Object value)
	{
		// Empty keys and values rejected by isNull are ignored, so an entry can't be cleared
		// through this method. Any other value overwrites the previous one.
		if(string.IsNullOrEmpty(key) || value.isNull())
		{
			return;
		}

		_userData[key] = value;
	}

	// 리로드 게임데이터
	public void ReloadGameData()
		{
		// Reloads run in a fixed order: user defaults, then import modules, then client modules. A
		// module listed under both import and client gets ReloadUserData in both passes.
		ReloadUserDefaults();

		ReloadServerData();

		ReloadClientData();
	}

	// 리로드 userdefaults 데이터
	void ReloadUserDefaults()
	{
		UserDefaultsDataHandler.Instance.ReloadUserData();
	}

	// 리로드 서버 데이터
	void ReloadServerData()
	{
		// UnlockSystemDataHandler is reloaded here whatever the module lists contain.
		UnlockSystemDataHandler.Instance.ReloadUserData();

		foreach(var item in _dataHandlers)
		{
			if(IsImportModule(item.Key))
			{
				item.Value.ReloadUserData();
			}
		}
	}

	// 리로드 클라이언트 데이터
	void ReloadClientData()
	{
		foreach(var item in _dataHandlers)
		{
			if(IsClientModule(item.Key))
			{
				item.Value.ReloadUserData();
			}
		}

		// Writes the running Application.version when the stored value is missing or different.
		// This happens after the client handlers reload, so any read of AppVersion during those
		// reloads still returns the previous value.
		var appVersion = Common.StringFromUserDefaults("AppVersion");
		var version = Application.version;
		if(string.IsNullOrEmpty(appVersion) || !appVersion.Equals(version))
		{
			Common.SetStringToUserDefaults(version, "AppVersion");
		}
	}

	// 레디스의 데이터 세팅
	public void SetRedisData(Dictionary<string, System.Object> objects)
	{
		// Only modules in the import list are applied. Each listed name found in objects must have
		// a registered handler, or the indexer throws KeyNotFoundException.
		if(objects.isEmpty())
		{
			return;
		}

		var list = GetModules(ModuleKeyImport);
		foreach(var _name in list)
		{
			var name = _name.toString();
			System.Object redisData;
			if(!objects.TryGetValue(name, out redisData))
			{
				continue;
			}

			var dataHandler = _dataHandlers[name];
			dataHandler.SetRedisData(redisData);
		}
	}

	// 데이터 세팅
	public void SetObjects(Dictionary<string, System.Object> objects)
	{
		if(objects.isEmpty())
		{
			return;
		}

		// Base modules are applied even if the import list doesn't name them. For example, with
		// import list [unlockSystem, shop] and objects holding both, unlockSystem is set here and
		// skipped below, and shop is set in the second loop.
		foreach(var _name in BaseModules)
		{
			System.Object redisData;
			if(!objects.TryGetValue(_name, out redisData))
			{
				continue;
			}

			var dataHandler = _dataHandlers[_name];
			dataHandler.SetCacheData(redisData);
		}

		var list = GetModules(ModuleKeyImport);
		foreach(var _name in list)
		{
			var name = _name.toString();

			if(BaseModules.Contains(name))
			{
				continue;
			}

			System.Object redisData;
			if(!objects.TryGetValue(name, out redisData))
			{
				continue;
			}

		                      	   var dataHandler = _dataHandlers[name];
			dataHandler.SetCacheData(redisData);
		}
	}

	// 싱크 데이터 세팅
	public void SetSyncObjects(Dictionary<string, System.Object> objects)
	{
		if(objects.isEmpty())
		{
			return;
		}

		// Only sync-list modules are applied, and they go through SetSyncData rather than
		// SetCacheData.
		var list = GetModules(ModuleKeySync);
		foreach(var _name in list)
		{
			var name = _name.toString();
	
			System.Object redisData;
			if(!objects.TryGetValue(name, out redisData))
			{
				continue;
			}

			var dataHandler = _dataHandlers[name];
			dataHandler.SetSyncData(redisData);
		}
	}

	public void DropDB()
	{
		// IsNullData is read before Drop clears the database. When it is true, PlayerPrefs are
		// kept. Otherwise DeleteAll also removes DeviceUuidString, so GetDeviceUniqueIdentifier
		// creates a new GUID on its next call.
		var isNullData = UserDataHandler.Instance.IsNullData;
		DatabaseManager.Instance.Drop();
		if(isNullData)
		{
			Debug.Log("Save Original PlayerPrefs Data");
		}
		else
		{
			PlayerPrefs.DeleteAll();	
		}

		if(!_dataHandlers.isNull())
		{
			foreach(var item in _dataHandlers)
			{
				if(!item.Value.isNull())
				{
					item.Value.DropDB();
				}
			}
			
		}
	}


	public override void ChangeLanguage()
	{
		// Data handlers are updated first, then config handlers, then DateTimeFormatter. Null
		// entries are skipped.
		foreach(var item in _dataHandlers)
		{
			if(!item.Value.isNull())
			{
				item.Value.ChangeLanguage();
			}
		}

		foreach(var item in _configHandlers)
		{
			if(!item.Value.isNull())
			{
				item.Value.ChangeLanguage();
			}
		}

		DateTimeFormatter.ChangeLanguage();
	}

	//md5加密
	private static string GetMd5Hash(string input)
	{
		// Empty input returns empty without hashing. Otherwise the 16-byte MD5 digest of the
		// input's Encoding.Default bytes is written as lowercase hex, two digits per byte, giving
		// 32 characters.
		if(input == string.Empty)
		{
			return string.Empty;
		}

		var md5 = new MD5CryptoServiceProvider();
		var data = md5.ComputeHash(Encoding.Default.GetBytes(input));
		StringBuilder sb = new StringBuilder();

		for(var i = 0; i < data.Length; i++)
		{
			sb.Append(data[i].ToString("x2"));
		}

		return sb.ToString();
	}

	public const string DefaultMacString = "00000000000000000000000000000000";

	/// <summary>
	/// Tries the telephony device id first. ANDROID_ID is tried only if getDeviceId threw, and then
	/// the wlan0 MAC address with colons removed. A usable result is returned as MD5 hex. Any
	/// exception outside the inner handlers, such as where the Android Java bridge is absent,
	/// returns the stored GUID instead.
	/// </summary>
	public static string GenerateGlobalUniqueIdentifier()
	{
		try
		{
			var string_imei = string.Empty;

			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass androidJCOM = new AndroidJavaClass("android.content.Context");
			string TELEPHONY_SERVICE = androidJCOM.GetStatic<string>("TELEPHONY_SERVICE");
			AndroidJavaObject systemService = currentActivity.Call<AndroidJavaObject>("getSystemService", TELEPHONY_SERVICE);

			var haveError = false;
			try
			{
				string_imei = systemService.Call<string>("getDeviceId");
			}
			catch
			{
				haveError = true;
			}

			// A null result without an exception counts as empty, so ANDROID_ID is skipped and the
			// MAC file is read next.
			if(string_imei == null)
			{
				string_imei = string.Empty;
			}

			if(haveError)
			{
				AndroidJavaClass Secure = new AndroidJavaClass("android.provider.Settings$Secure");
				var ANDROID_ID = Secure.GetStatic<string>("ANDROID_ID");
				AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
				string_imei = Secure.CallStatic<string>("getString", contentResolver, ANDROID_ID);
				if(string_imei == null)
				{
					string_imei = string.Empty;
				}
			}

			if(string_imei == string.Empty)
			{
				// identifier stays DefaultMacString when the file can't be opened, which leads to
				// the GUID below. If ReadLine returns null, Replace throws and the outer catch
				// returns the GUID. For example, "aa:bb:cc:dd:ee:ff" becomes "aabbccddeeff" before
				// hashing.
				var identifier = DefaultMacString;

				System.IO.StreamReader helper = null;
				try
				{
					helper = new System.IO.StreamReader("/sys/class/net/wlan0/address");
					identifier = helper.ReadLine();
					helper.Close();
				}
				catch(System.Exception e)
				{
					Debug.LogWarning(e);
				}

				var macAddress = identifier.Replace(":", string.Empty);
				string_imei = macAddress;
			}

			// The default value is never hashed; the stored GUID is returned instead.
			if(string_imei == DefaultMacString)
			{
				return GetDeviceUniqueIdentifier();
			}

			return GetMd5Hash(string_imei);
		}
		catch(System.Exception ex)
		{
			Debug.LogWarning(ex);
			return GetDeviceUniqueIdentifier();
		}
	}

	public const string DeviceUuidString = "DeviceUuidString";
	/// <summary>
	/// Returns the GUID saved under DeviceUuidString. On the first call it creates and saves one,
	/// so later calls get the same value until PlayerPrefs is cleared.
	/// </summary>
	public static string GetDeviceUniqueIdentifier()
	{
		if(PlayerPrefs.HasKey(DeviceUuidString))
		{
			return PlayerPrefs.GetString(DeviceUuidString);
		}
		else
		{
			var uuid = System.Guid.NewGuid().ToString();
			PlayerPrefs.SetString(DeviceUuidString, uuid);
			PlayerPrefs.Save();
			return uuid;
		}
	}
}

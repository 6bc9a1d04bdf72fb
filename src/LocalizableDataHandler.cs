/*
 * Handles localization from three sources: a protobuf language list loaded as the config, the
 * current language's JSON string table, and a currency-symbol table. The two tables load lazily on
 * the first lookup. OnLoadConfig decodes the list, keeps the ShowView entries sorted by Order, and
 * clears the lazy flag so the next lookup reloads both tables. ReloadFairyLocalizable separately
 * pushes the language's XML strings into FairyGUI and refreshes the cached time-unit words.
 */
using UnityEngine;
using System.Collections.Generic;
using FairyGUI.Utils;
using FairyGUI;

public class LocalizableDataHandler : ConfigHandler<LocalizableDataHandler>
{
	public const string LocalizableKeyEnglish = "English";

	private List<LocalizableConfig> _list = new List<LocalizableConfig>();

	private LocalizableConfigRoot _localizableConfigRoot;
	private Dictionary<string, object> _localizableData;
	private Dictionary<string, object> _currencySymbolData;
	private bool _lazyInit;

	public string TimeUnitWeek;
	public string TimeUnitWeeks;
	public string TimeUnitDay;
	public string TimeUnitDays;
	public string TimeUnitW;
	public string TimeUnitD;
	public string TimeUnitH;
	public string TimeUnitM;
	public string TimeUnitS;

	protected override void OnInit()
	{
		_lazyInit=false;
		// With a protobuf config the base class skips its JSON parse, and OnLoadConfig decodes the
		// raw bytes instead.
		isProtobuf = true;
		_configRelativeURL = "localizable.bytes";
		_currencySymbolData = new Dictionary<string, object>();
	}
    /// <summary>
    /// Synchronous JSON loader for the per-language tables; returns null when the path is null or
    /// the asset or its text is missing.
    /// </summary>
    protected A LoadConfig<A>(string configRelativeURL) where A : class
    {
        if (configRelativeURL == null)
        {
            return null;
        }

        TextAsset textAsset = SingletonData<FileUtils>.Instance.LoadFromFile<TextAsset>(configRelativeURL);
        if (textAsset == null || textAsset.text == null)
        {
            return null;
        }

        return JsonParse.DeserializeObject<A>(textAsset.text);
    }

    protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig (textAsset);

		_localizableConfigRoot = LocalizableConfigRoot.Parser.ParseFrom (textAsset.bytes);

		// A newly loaded language list invalidates both tables, so the next LazyInit reloads them.
		_lazyInit = false;
        _list.Clear();
        foreach (LocalizableConfig localizableConfig in _localizableConfigRoot.Config)
        {
            if(localizableConfig.ShowView)
            {
                _list.Add(localizableConfig);
            }
        }
        // Sorts by ascending Order, so an entry with Order 1 is listed before one with Order 3.
        _list.Sort((LocalizableConfig x, LocalizableConfig y) => {
            return x.Order.CompareTo(y.Order);
        });
    }

    public void LazyInit()
	{
		if (_lazyInit)
			return;
		
		ConfigHandler<LocalizableDataHandler>.Instance.ReloadCurrentLocalizable ();

		// The flag is set only after loading, so if ReloadCurrentLocalizable throws, the flag
		// stays false and the next lookup tries again.
		_lazyInit = true;
	}

	public string GetCurrencySymbol(string code)
	{
		LazyInit();

		return DictionaryConvert.stringValue(_currencySymbolData, code, null);
	}
	
	public string GetLanguageTitle(string language)
	{
		foreach(LocalizableConfig localizableConfig in _localizableConfigRoot.Config)
		{
			if(language == localizableConfig.FileName)
			{
				return localizableConfig.Title;
			}
		}
		// File names with no match fall back to the English key rather than null.
		return LocalizableDataHandler.LocalizableKeyEnglish;
	}
	
	public List<LocalizableConfig> GetLanguageList()
	{
		return _list;
	}
	
	public bool IsSelectLanguageStatus(string language)
	{
        return Common.GetCurrentLanguage() == language;
    }
	

	public void ReloadFairyLocalizable()
	{
        string uploadLanguage = Common.GetCurrentLanguage();
        string configRelativeURL = Common.GetLocalizedFileNameWithXML(uploadLanguage);
        string xmlText = SingletonData<FileUtils>.Instance.LoadFromFile<TextAsset>(configRelativeURL).text;
        // The current language's XML becomes FairyGUI's string source, and the cached time-unit
        // words are then refreshed.
        XML xml = new XML(xmlText);
        UIPackage.SetStringsSource(xml);

        TimeUnitWeek = Common.LocalizedStringForKey("WEEK", true);
		TimeUnitWeeks = Common.LocalizedStringForKey("WEEKS", true);
		TimeUnitDay = Common.LocalizedStringForKey("DAY", true);
		TimeUnitDays = Common.LocalizedStringForKey("DAYS", true);
		
		TimeUnitW = Common.LocalizedStringForKey("W", true);
		TimeUnitD = Common.LocalizedStringForKey("D", true);
		TimeUnitH = Common.LocalizedStringForKey("H", true);
		TimeUnitM = Common.LocalizedStringForKey("M", true);
		TimeUnitS = Common.LocalizedStringForKey("S", true);
	}

	public void ReloadCurrentLocalizable()
	{
		string configRelativeURL = Common.GetCurrentLocalizedFileName ();
		_localizableData = this.LoadConfig<Dictionary<string, object>> (configRelativeURL);
		_currencySymbolData = this.LoadConfig<Dictionary<string, object>>("CurrencySymbol.json");

	}

	public string LocalizedStringForKey(string key, bool toUpper=true)
	{
        LazyInit();

        if (key == null)
		{
			return string.Empty;
		}
		
		// A missing key returns the key itself, so an untranslated "WEEK" shows as "WEEK".
		string value = DictionaryConvert.stringValue(_localizableData, key, key);
		
		return value;
	}
}

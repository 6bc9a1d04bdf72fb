using System.Collections.Generic;

/// <summary>
/// What a visit to another player shows, from the "visit" reply: the player's summary at its top,
/// and under "userData" the player's records by module as a login hands them out ("manto",
/// "foreman", "weapon", "armor", each with its entries under "main" keyed by id). ReloadData
/// merges into what is held; ClearData empties it before another player's visit.
/// </summary>
public class VisitData
{
	public Dictionary<string, object> Data { get; private set; }
	public PlayerData PlayerData { get; private set; }
	public List<MantoVisitData> mantoVisitDatas { get; private set; }
	public Dictionary<int, ForemanData> ForemanDatas { get; private set; }

	private Dictionary<int, WeaponData> _weaponDatas;
	private Dictionary<int, ArmorData> _armorDatas;

	public VisitData()
	{
		Data = new Dictionary<string, object>();
		mantoVisitDatas = new List<MantoVisitData>();
		ForemanDatas = new Dictionary<int, ForemanData>();
		_weaponDatas = new Dictionary<int, WeaponData>();
		_armorDatas = new Dictionary<int, ArmorData>();
	}

	public void ClearData()
	{
		Data.Clear();
		PlayerData = null;
		mantoVisitDatas.Clear();
		ForemanDatas.Clear();
		_weaponDatas.Clear();
		_armorDatas.Clear();
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(Data, data);

		if (DictionaryConvert.containsKey(data, "userId"))
		{
			if (PlayerData == null)
			{
				PlayerData = new PlayerData();
			}
			PlayerData.ReloadData(data);
		}

		Dictionary<string, object> userData = DictionaryConvert.dictionaryValue(data, "userData", null);

		Dictionary<string, object> mantos = GetModuleMain(userData, "manto");
		if (mantos != null)
		{
			mantoVisitDatas.Clear();
			foreach (KeyValuePair<string, object> kvp in mantos)
			{
				MantoVisitData mantoVisitData = new MantoVisitData();
				mantoVisitData.ReloadData(ObjectConvert.toDictionary(kvp.Value));
				mantoVisitDatas.Add(mantoVisitData);
			}
			mantoVisitDatas.Sort((x, y) => x.id.CompareTo(y.id));
		}

		Dictionary<string, object> weapons = GetModuleMain(userData, "weapon");
		if (weapons != null)
		{
			foreach (KeyValuePair<string, object> kvp in weapons)
			{
				WeaponData weaponData = new WeaponData();
				weaponData.ReloadData(ObjectConvert.toDictionary(kvp.Value));
				_weaponDatas[ObjectConvert.toInt(kvp.Key)] = weaponData;
			}
		}

		Dictionary<string, object> armors = GetModuleMain(userData, "armor");
		if (armors != null)
		{
			foreach (KeyValuePair<string, object> kvp in armors)
			{
				ArmorData armorData = new ArmorData();
				armorData.ReloadData(ObjectConvert.toDictionary(kvp.Value));
				_armorDatas[ObjectConvert.toInt(kvp.Key)] = armorData;
			}
		}

		// Another player's foremen post no notifications of their own.
		Dictionary<string, object> foremans = GetModuleMain(userData, "foreman");
		if (foremans != null)
		{
			foreach (KeyValuePair<string, object> kvp in foremans)
			{
				ForemanData foremanData = new ForemanData();
				foremanData.ReloadData(ObjectConvert.toDictionary(kvp.Value), false);
				ForemanDatas[ObjectConvert.toInt(kvp.Key)] = foremanData;
			}
		}
	}

	/// <summary>
	/// The "main" entries of a module's record; null when the record has none.
	/// </summary>
	private Dictionary<string, object> GetModuleMain(Dictionary<string, object> userData, string module)
	{
		return DictionaryConvert.dictionaryValue(DictionaryConvert.dictionaryValue(userData, module, null), "main", null);
	}

	/// <summary>
	/// Null for an id the visited player does not hold (0 for an empty slot).
	/// </summary>
	public WeaponData GetWeaponInstanceData(int instanceId)
	{
		return DictionaryConvert.objectValue<int, WeaponData>(_weaponDatas, instanceId);
	}

	public ArmorData GetArmorInstanceData(int instanceId)
	{
		return DictionaryConvert.objectValue<int, ArmorData>(_armorDatas, instanceId);
	}
}

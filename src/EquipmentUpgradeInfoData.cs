/*
 * Holds one equipment upgrade result read from a dictionary and formats its health and damage for
 * display. ReloadData ignores an empty dictionary; otherwise it replaces every property, using 0
 * for missing keys. The display methods prefer a non-zero flat value and fall back to the rate
 * shown as a percent.
 */
using System.Collections.Generic;
using Spine;
using UnityEngine;

public class EquipmentUpgradeInfoData
{
    public Dictionary<string, object> Data = new Dictionary<string, object>();
    public int Level { get; private set; }
    public int CurExp { get; private set; }
    public int Grade { get; private set; }
    public int AddExp { get; private set; }
    

    public float Damage { get; private set; }
    public float DamageRate { get; private set; }

    public float Health { get; private set; }
    public float HealthRate { get; private set; }
    public void ReloadData(Dictionary<string, object> infoData)
    {
        if (DictionaryConvert.isEmpty(infoData)) return;
        // Data takes the caller's dictionary itself instead of merging, so keys from an earlier
        // load that are missing in infoData are gone.
        Data = infoData;

        Level = DictionaryConvert.intValue(Data, "level", 0);
        CurExp = DictionaryConvert.intValue(Data, "curExp", 0);
        Grade = DictionaryConvert.intValue(Data, "grade", 0);
        AddExp = DictionaryConvert.intValue(Data, "addExp", 0);
        Damage = DictionaryConvert.floatValue(Data, "damage", 0);
        Health = DictionaryConvert.floatValue(Data, "health", 0);
        DamageRate = DictionaryConvert.floatValue(Data, "damageRate", 0);
        HealthRate =  DictionaryConvert.floatValue(Data, "healthRate", 0);
    }
    
    public string GetShowHealth()
    {
        // For example, Health 40.4 gives "40", while Health 0 with HealthRate 0.25 gives "25%".
        if (!FloatConvert.isZero(Health))
        {
            return string.Format("{0}", Mathf.RoundToInt(Health));
        }
        else
        {
            return string.Format("{0}%", Mathf.RoundToInt(HealthRate * 100));
        }
    }

    public string GetShowDamage()
    {
        if (!FloatConvert.isZero(Damage))
        {
            return string.Format("{0}", Mathf.RoundToInt(Damage));
        }
        else
        {
            return string.Format("{0}%", Mathf.RoundToInt(DamageRate * 100));
        }
    }
}

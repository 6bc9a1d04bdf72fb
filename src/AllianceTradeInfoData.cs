/*
 * Represents one round of alliance trade orders. ReloadData merges a payload into Data, rebuilds
 * OrderList from the payload's order map, and reads cooldown and deadline times that are compared
 * against the synchronized clock. Counting helpers report how many orders exist and how many have
 * reached their donation target.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AllianceTradeInfoData {
    public Dictionary<string, object> Data;
    public int Cooldown;
    public int Deadline;

    public bool IsCooldown {
        // True while Cooldown is in the future; for example Cooldown 500 gives true at time 400
        // and false at time 500.
        get { return this.Cooldown - NTPManger.Instance.time > 0; }
    }

    public bool IsDeadline {
        get { return this.Deadline - NTPManger.Instance.time <= 0; }
    }


    public Dictionary<string, AllianceTradeOrderData> OrderList = new Dictionary<string, AllianceTradeOrderData>();


    public AllianceTradeInfoData() {
    }

    public void ClearData() {
        OrderList.Clear();
    }

    public void ReloadData(Dictionary<string, object> data) {
        if (DictionaryConvert.isEmpty(data)) {
            return;
        }
        if (this.Data == null) {
            this.Data = data;
        } else {
            DictionaryConvert.addEntriesFromDictionary(this.Data, data);
        }
        // OrderList is rebuilt from the incoming payload only, not from merged Data, so a payload
        // without "order" leaves the list empty.
        this.OrderList.Clear();
        Dictionary<string, object> orders = DictionaryConvert.dictionaryValue(data, "order", null);
        if (!DictionaryConvert.isEmpty(orders)) {
            foreach (var order in orders) {
                AllianceTradeOrderData orderData = new AllianceTradeOrderData();
                orderData.ReloadData(ObjectConvert.toDictionary(order.Value, null));
                this.OrderList[order.Key] = orderData;
            }
        }
        // Read from merged Data, so a payload that omits these keys keeps the earlier values.
        Cooldown = DictionaryConvert.intValue(Data, "cooldown", 0);
        Deadline = DictionaryConvert.intValue(Data, "deadline", 0);
    }

    public AllianceTradeOrderData getOrderData(int configId) {
        // Orders are keyed by the config id written as a string.
        return DictionaryConvert.objectValue(this.OrderList, ObjectConvert.toString(configId), null);
    }

    public int getMaxTradeCount() {
        return this.OrderList.Count;
    }

    public int getFinishTradeCount() {
        int count = 0;
        foreach (var order in this.OrderList) {
            if (order.Value.checkIsFinish()) {
                count++;
            }
        }
        return count;
    }

    public AllianceTradeOrderData[] getAllianceTradeOrderDataList() {
        return DictionaryConvert.getValuesList(this.OrderList).ToArray();
    }

    public bool checkAllOrderIsFinish() {
        int finishCount = this.getFinishTradeCount();
        int count = this.OrderList.Count;
        // With no orders both counts are zero, so this returns true.
        return finishCount == count;
    }
}

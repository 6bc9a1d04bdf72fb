/*
 * Aggregates alliance trade state: a sequence record and two rounds of orders, the last round and
 * the current one. ReloadData hands each sub-dictionary to its holder, merges the payload into
 * Data, then calls ReloadCurrentInfoData. That method moves a current round into the last round
 * once its cooldown has passed. The count getters delegate to the two rounds.
 */
using System.Collections.Generic;


public class AllianceTradeData {
    public Dictionary<string, object> Data;

    public AllianceTradeSequenceData SequenceData = new AllianceTradeSequenceData();
    public AllianceTradeInfoData LastInfoData = new AllianceTradeInfoData();
    public AllianceTradeInfoData CurrentInfoData = new AllianceTradeInfoData();

    public AllianceTradeData() {
    }

    public void ClearData() {
        this.LastInfoData.ClearData();
        this.CurrentInfoData.ClearData();
    }

    public void ReloadData(Dictionary<string, object> data) {
        if (DictionaryConvert.isEmpty(data)) {
            return;
        }

        Dictionary<string, object> sequenceData = DictionaryConvert.dictionaryValue(data, "sequence", null);
        if (!DictionaryConvert.isEmpty(sequenceData)) {
            this.SequenceData.ReloadData(sequenceData);

            // Puts the sequence holder's merged dictionary back into the payload, so the merge
            // below stores that merged object in Data rather than only the partial update.
            data["sequence"] = this.SequenceData.Data;
        }

        Dictionary<string, object> last = DictionaryConvert.dictionaryValue(data, "last", null);
        if (!DictionaryConvert.isEmpty(last)) {
            this.LastInfoData.ReloadData(last);
        }

        Dictionary<string, object> current = DictionaryConvert.dictionaryValue(data, "current", null);
        if (!DictionaryConvert.isEmpty(current)) {
            this.CurrentInfoData.ReloadData(current);
        }

        if (this.Data == null) {
            this.Data = data;
        } else {
            DictionaryConvert.addEntriesFromDictionary(this.Data, data);
        }
        // Runs after every nonempty reload, so a current round whose cooldown has ended moves to
        // last as soon as new data arrives.
        ReloadCurrentInfoData();

    }

    /// <summary>
    /// When the cooldown has ended, the current round's data is copied before clearing, and that
    /// copy becomes the last round. ClearData empties only the order list, so Data is emptied here too.
    /// </summary>
    public void ReloadCurrentInfoData() {
        // A missing cooldown reads as 0, which is already past for a positive clock time, so any
        // nonempty current data is rolled over.
        if (!CurrentInfoData.IsCooldown && !DictionaryConvert.isEmpty(CurrentInfoData.Data)) {
            Dictionary<string, object> copy = DictionaryConvert.copy(CurrentInfoData.Data);
            CurrentInfoData.ClearData();
            // The copy is taken before clearing so LastInfoData still receives the round's values
            // after Data is emptied in place.
            CurrentInfoData.Data.Clear();
            LastInfoData.ReloadData(copy);
        }
    }

    public int getCurrentMaxTradeCount(){
		return this.CurrentInfoData.getMaxTradeCount();
    }

    public int getCurrentFinishTradeCount(){
		return this.CurrentInfoData.getFinishTradeCount();
    }

    public int getLastMaxTradeCount(){
		return this.LastInfoData.getMaxTradeCount();
    }

    public int getLastFinishTradeCount(){
		return this.LastInfoData.getFinishTradeCount();
    }
}

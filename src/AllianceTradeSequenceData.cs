/*
 * Holds the alliance trade sequence id and index, merging each payload into Data and rereading
 * both values from it. Keys a payload omits keep their earlier values.
 */
using System.Collections.Generic;


public class AllianceTradeSequenceData {
    public Dictionary<string, object> Data;
    public int SequenceId;
    public int SequenceIndex;

    public AllianceTradeSequenceData() {
    }

    public void ReloadData(Dictionary<string, object> data) {
        if (this.Data == null) {
            this.Data = data;
        } else {
            DictionaryConvert.addEntriesFromDictionary(this.Data, data);
        }

        SequenceId = DictionaryConvert.intValue(Data, "sequenceId", 0);
        SequenceIndex = DictionaryConvert.intValue(Data, "sequenceIndex", 0);
    }
}

/*
 * Tracks the player's alliance id and contribution from merged payloads. After each nonempty
 * reload it switches the global alliance channel subscription: unsubscribe when allianceId is 0 or
 * absent, subscribe otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceUserData {
    public Dictionary<string, object> Data;

    public int AllianceId;

	public int Contribution;
    

    public AllianceUserData() {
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
        
		AllianceId = DictionaryConvert.intValue(this.Data,"allianceId",0);
		Contribution = DictionaryConvert.intValue(this.Data,"contribution",0);

        // Runs on every reload, so subscribe is called again on each update while the player stays
        // in an alliance.
        if (AllianceId == 0){
            GlobalController.Instance.UnAllianceSubscribe();
        }else{
            GlobalController.Instance.SubscribeAllianceChannel();
        }
	}
}

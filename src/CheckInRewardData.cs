/*
 * Tracks check-in progress by merging server updates into one accumulated dictionary and
 * re-deriving the sequence position, time and flag from it. The sequence index wraps to 0 once it
 * reaches the total day count from CheckInRewardDataHandler.
 */
using System.Collections.Generic;

public class CheckInRewardData : IReloadData
{
	private Dictionary<string, object> _data;

	public CheckInRewardData() {
		_data = new Dictionary<string, object>();
	}

	public Dictionary<string, object> Data {
		get {
			return _data;
		}
	}

	public int SequenceIndex {
		get;
		private set;
	}

	public int SequenceId {
		get;
		private set;
	}

	public int CheckInTime {
		get;
		private set;
	}

	public bool CheckIn;

	public void ReloadData(Dictionary<string, object> data) {
		if (DictionaryConvert.isEmpty(data)) {
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(_data, data);
		Dictionary<string, object> sequenceData = DictionaryConvert.dictionaryValue(_data, "sequence");
		SequenceIndex = DictionaryConvert.intValue(sequenceData, "sequenceIndex");
		SequenceId = DictionaryConvert.intValue(sequenceData, "sequenceId");
		CheckInTime = DictionaryConvert.intValue(_data, "checkInTime");
		CheckIn = DictionaryConvert.boolValue(_data, "checkIn");
		int maxCheckInDay = DataHandler<CheckInRewardDataHandler>.Instance.checkInRewardTotalDays();
		// Wraps past the last day: with 7 total days, an index of 7 becomes 0.
		if (SequenceIndex >= maxCheckInDay) {
			SequenceIndex = 0;
		}
	}
}

/*
 * Reads one fuse slot's settings from a config dictionary.
 */
using System.Collections.Generic;

/// <summary>
/// Slot settings. UserUnlockLevel is the level of the slot's "fuseSlot" unlock rule.
/// </summary>
public class FuseSlotConfig
{
	public Dictionary<string, object> Config { get
		{
			return this._config;
		} }
	
	public int Id { get; private set; }

	public int ComplexLevel { get; private set; }

	/// <summary>
	/// Looked up from the unlock system on every access instead of being stored at reload.
	/// </summary>
	public int UserUnlockLevel { get { return DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("fuseSlot", Id); } }

	public int UnlockCostId { get; private set; }

	private Dictionary<string, object> _config = new Dictionary<string, object>();

	/// <summary>
	/// Replaces the config with no empty check, so missing keys become 0.
	/// </summary>
	public void ReloadConfig(Dictionary<string, object> config)
	{
		this._config = config;
		this.Id = DictionaryConvert.intValue(this._config, "id", 0);
		this.ComplexLevel = DictionaryConvert.intValue(this._config, "complexLevel", 0);
		this.UnlockCostId = DictionaryConvert.intValue(this._config, "unlockCostId", 0);
	}
}

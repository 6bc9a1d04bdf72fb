/*
 * Reads one gift pack's settings from a config dictionary: ordering, product link, type, timing
 * window, purchase limit, discount, multiplier and unlock level. ProductData is looked up in the
 * shop handler by ProductId on each access rather than being stored. An empty config is ignored
 * and keeps the earlier values; otherwise the dictionary is replaced whole, not merged.
 */
using System;
using System.Collections.Generic;

public class GiftPackConfig
{
	public Dictionary<string, object> Config { get
		{
			return this._config;
		} }
	
	public int Id { get; private set; }

	public int Order { get; private set; }

	public int ProductId { get; private set; }

	public string Type { get; private set; }

	public int EffectTime { get; private set; }

	public int RefreshTime { get; private set; }

	public int StartTime { get; private set; }

	public int EndTime { get; private set; }

	public int BuyLimit { get; private set; }

	public float Off { get; private set; }

	public int Multiple { get; private set; }

	public int UnlockLevel { get; private set; }

	public ShopProductConfig ProductData { get
		{
			return DataHandler<ShopDataHandler>.Instance.GetConfigData(this.ProductId);
		} }

	private Dictionary<string, object> _config = new Dictionary<string, object>();

	public void ReloadConfig(Dictionary<string, object> config)
	{
		if (DictionaryConvert.isEmpty(config))
		{
			return;
		}
		this._config = config;
		this.Id = DictionaryConvert.intValue(this._config, "id", 0);
		this.Order = DictionaryConvert.intValue(this._config, "order", 0);
		this.ProductId = DictionaryConvert.intValue(this._config, "productId", 0);
		// Type is null when the key is absent.
		this.Type = DictionaryConvert.stringValue(this._config, "type", null);
		this.EffectTime = DictionaryConvert.intValue(this._config, "effectTime", 0);
		this.RefreshTime = DictionaryConvert.intValue(this._config, "refreshTime", 0);
		this.StartTime = DictionaryConvert.intValue(this._config, "startTime", 0);
		this.EndTime = DictionaryConvert.intValue(this._config, "endTime", 0);
		this.BuyLimit = DictionaryConvert.intValue(this._config, "buyLimit", 0);
		// Off is read as a float and defaults to 0 when absent.
		this.Off = DictionaryConvert.floatValue(this._config, "off", 0f);
		this.Multiple = DictionaryConvert.intValue(this._config, "multiple", 0);
		this.UnlockLevel = DictionaryConvert.intValue(this._config, "unlockLevel", 0);
	}
}

/*
 * Each public Log method fills a new parameter dictionary and passes it, with an event name, to
 * LogEvent, which serializes it into one Debug.Log line; no state is kept between calls. The five
 * item-specific spend methods only build an item name and forward to LogSpendVirtualCurrencyEvent,
 * which applies the currency filter, so a new spend source should go through it too. OnInit does
 * nothing, so the handler needs no setup before use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's analytics events from the names in StatisticDefine and writes each one to the
/// log; the event names follow the common analytics naming (sign_up, login, tutorial_complete,
/// spend_virtual_currency). Spending events are only built for the premium currency
/// (resourceDollar, reported as "bucks").
/// </summary>
public class StatisticDataHandler : DataHandler<StatisticDataHandler>
{
	public const string EventNameSignUp = "sign_up";
	public const string EventNameLogin = "login";
	public const string EventNameTutorialComplete = "tutorial_complete";
	public const string EventNameSpendVirtualCurrency = "spend_virtual_currency";

	public const string ParamNameMethod = "method";
	public const string ParamNameItemName = "item_name";
	public const string ParamNameVirtualCurrencyName = "virtual_currency_name";
	public const string ParamNameValue = "value";

	protected override void OnInit()
	{
	}

	/// <summary>
	/// A player with a Facebook id signed up through Facebook, any other as a guest.
	/// </summary>
	public void LogSignUpEvent(string facebookId)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// Sign-up and login use the same SignUpMethod rule, so a player reported as a guest at
		// sign-up is still a guest at login until a Facebook id is passed.
		parameters[ParamNameMethod] = SignUpMethod(facebookId);
		LogEvent(EventNameSignUp, parameters);
	}

	public void LogLoginEvent(string facebookId, int userId)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters[ParamNameMethod] = SignUpMethod(facebookId);
		// The user id key comes from StatisticDefine, unlike the method key declared on this
		// class.
		parameters[StatisticDefine.ParamNameUserId] = userId;
		LogEvent(EventNameLogin, parameters);
	}

	public void LogTutorialCompleteEvent(int guideId, int stepId)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters[StatisticDefine.ParamNameGuideId] = guideId;
		parameters[StatisticDefine.ParamNameStepId] = stepId;
		LogEvent(EventNameTutorialComplete, parameters);
	}

	public void LogActivateMantoEvent(int mantoId)
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters[StatisticDefine.ParamNameMantoId] = mantoId;
		LogEvent(StatisticDefine.EventNameActivateManto, parameters);
	}

	public void LogDecorationSpendVirtualCurrencyEvent(int decorationId, string currencyKey, long count)
	{
		// The item name is the prefix with the id appended by string concatenation, so
		// decorationId 12 gives the decoration prefix followed by 12.
		LogSpendVirtualCurrencyEvent(StatisticDefine.ParamValueItemNameDecoration + decorationId, currencyKey, count);
	}

	public void LogShopProductSpendVirtualCurrencyEvent(int productId, string currencyKey, long count)
	{
		LogSpendVirtualCurrencyEvent(StatisticDefine.ParamValueItemNameShopProduct + productId, currencyKey, count);
	}

	public void LogCowboyPackageSpendVirtualCurrencyEvent(int cowboyPackageId, string currencyKey, long count)
	{
		LogSpendVirtualCurrencyEvent(StatisticDefine.ParamValueItemNameCowboyPackage + cowboyPackageId, currencyKey, count);
	}

	public void LogFuseSlotSpendVirtualCurrencyEvent(int fuseSlotId, string currencyKey, long count)
	{
		LogSpendVirtualCurrencyEvent(StatisticDefine.ParamValueItemNameFuseSlot + fuseSlotId, currencyKey, count);
	}

	public void LogWestShopSpendVirtualCurrencyEvent(int outputId, string currencyKey, long count)
	{
		LogSpendVirtualCurrencyEvent(StatisticDefine.ParamValueItemNameWestShop + outputId, currencyKey, count);
	}

	/// <summary>
	/// Spending of anything but resourceDollar, or of nothing, is not reported.
	/// </summary>
	public void LogSpendVirtualCurrencyEvent(string itemName, string currencyKey, long count)
	{
		// Either check returns early. A purchase with a count of 0, such as a storage upgrade that
		// needs no dollars, logs nothing.
		if (currencyKey != ShopProductType.dollar || count <= 0)
		{
			return;
		}
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters[ParamNameItemName] = itemName;
		parameters[ParamNameVirtualCurrencyName] = StatisticDefine.ParamValueVirtualCurrencyNameBucks;
		// The value is the raw count, not converted to any other unit.
		parameters[ParamNameValue] = count;
		LogEvent(EventNameSpendVirtualCurrency, parameters);
	}

	private string SignUpMethod(string facebookId)
	{
		// Null and an empty string both count as a guest.
		return string.IsNullOrEmpty(facebookId) ? StatisticDefine.ParamValueSignUpMethodGuest : StatisticDefine.ParamValueSignUpMethodFB;
	}

	private void LogEvent(string eventName, Dictionary<string, object> parameters)
	{
		// The SerializeObject extension turns the parameters into a single log line.
		Debug.Log("statistic " + eventName + " " + parameters.SerializeObject());
	}
}

// Stand-in for Unity IAP's receipt checks (namespace UnityEngine.Purchasing.Security), its
// SubscriptionManager and its MiniJson. The validator refuses every receipt; the obfuscated key
// classes (*Tangle) hold no key.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public enum GooglePurchaseState { Purchased }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public string transactionID { get; private set; }
        public GooglePurchaseState purchaseState { get; private set; }
        public string purchaseToken { get; private set; }
    }

    public class UnityChannelReceipt : IPurchaseReceipt
    {
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public string transactionID { get; private set; }
    }

    public class AppleInAppPurchaseReceipt : IPurchaseReceipt
    {
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public string transactionID { get; private set; }
        public string originalTransactionIdentifier { get; private set; }
        public DateTime subscriptionExpirationDate { get; private set; }
        public DateTime cancellationDate { get; private set; }
        public int quantity { get; private set; }
    }

    /// <summary>Holds the store keys it is given; with no store behind it, no receipt is valid.</summary>
    public class CrossPlatformValidator
    {
        readonly string appIdentifier;

        /// <summary>
        /// The three keys are dropped, and only the bundle id is kept for the exception text. Unity
        /// IAP checks each receipt's signature against these keys.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, byte[] unityChannelPublicKey, string appBundleId)
        {
            appIdentifier = appBundleId;
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("Receipt not valid for " + appIdentifier);
        }
    }

    // The obfuscated store keys are generated into a Unity project; none is decoded or supplied here.
    public class GooglePlayTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }

    public class AppleTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }

    public class UnityChannelTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }
}

namespace UnityEngine.Purchasing
{
    public enum Result { True, False }

    /// <summary>What a subscription receipt says; with no paid receipt, nothing is subscribed.</summary>
    public class SubscriptionInfo
    {
        readonly string productId;

        internal SubscriptionInfo(string productId)
        {
            this.productId = productId;
        }

        public string getProductId() { return productId; }
        public DateTime getPurchaseDate() { return DateTime.MinValue; }
        public DateTime getExpireDate() { return DateTime.MinValue; }
        public Result isSubscribed() { return Result.False; }
        public Result isExpired() { return Result.True; }
        public Result isCancelled() { return Result.False; }
        public Result isFreeTrial() { return Result.False; }
        public Result isAutoRenewing() { return Result.False; }
        public TimeSpan getRemainingTime() { return TimeSpan.Zero; }
        public Result isIntroductoryPricePeriod() { return Result.False; }
        public string getIntroductoryPrice() { return string.Empty; }
        public TimeSpan getIntroductoryPricePeriod() { return TimeSpan.Zero; }
        public long getIntroductoryPricePeriodCycles() { return 0; }
    }

    public class SubscriptionManager
    {
        readonly Product product;

        /// <summary>
        /// intro_json and the product's receipt are not read here, so every SubscriptionInfo has
        /// fixed values. Unity IAP reads the dates and states from the receipt.
        /// </summary>
        public SubscriptionManager(Product product, string intro_json)
        {
            this.product = product;
        }

        public SubscriptionInfo getSubscriptionInfo()
        {
            return new SubscriptionInfo(product.definition.storeSpecificId);
        }
    }

    /// <summary>Unity IAP's JSON reader, handed on to Newtonsoft.Json: objects become
    /// Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long.</summary>
    public static class MiniJson
    {
        public static object JsonDecode(string json)
        {
            if (json == null) return null;
            try
            {
                Newtonsoft.Json.JsonTextReader reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(json));
                reader.DateParseHandling = Newtonsoft.Json.DateParseHandling.None;
                return ToPlain(JToken.ReadFrom(reader));
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }

        static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)token).Properties()) dict[p.Name] = ToPlain(p.Value);
                    return dict;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken item in (JArray)token) list.Add(ToPlain(item));
                    return list;
                case JTokenType.Integer:
                    return token.Value<long>();
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Null:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}

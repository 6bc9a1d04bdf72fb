/*
 * Drives in-app purchases through Unity IAP and confirms each one with the game server before
 * finishing it with the store. OnInit registers the configured catalog and starts store
 * initialization, and the store then calls OnInitialized or OnInitializeFailed. PurchaseProduct
 * and store re-deliveries both reach ProcessPurchase, which records an IAPData entry per store
 * product ID in _iapDatas and returns Pending so the store keeps the transaction open.
 * ProcessPurchase then sends the receipt to the server over a WebSocket request, and the matching
 * handler finds the entry again by transaction ID. RemoveTransaction confirms the pending purchase
 * and drops the entry only once its status is Verified or VerifyFailed. Progress reaches the UI
 * through NotificationCenter posts such as "NetworkLoading" and "PurchaseResult".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using GameLib.NotificationCenter;

namespace GamePurchasing
{
    public class IAPManager: SingletonData<IAPManager>, IStoreListener
    {
        /// <summary>
        /// Both validation requests go to this server module and differ only in their action name.
        /// </summary>
        const string WebSocketModulePay = "Pay";
        IStoreController _controller;
        IAppleExtensions m_AppleExtensions;
        IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;
        /// <summary>
        /// Cached once in OnInit. ProcessPurchase uses it to choose the local receipt check
        /// followed by Google server validation.
        /// </summary>
        bool m_IsGooglePlayStoreSelected;
        /// <summary>
        /// Built in OnInit from the store key data classes and the application identifier. It is
        /// used only on the Google Play path of ProcessPurchase.
        /// </summary>
        CrossPlatformValidator validator;
        /// <summary>
        /// Purchases that are in flight or awaiting server confirmation. AddTransaction reuses an
        /// existing entry, so there is at most one entry per store product ID.
        /// </summary>
        List<IAPData> _iapDatas;

        public IAPManager()
        {
        }

        /// <summary>
        /// True only when running on Android and the purchasing module's selected store is Google
        /// Play. Every other combination, including Android with another store, yields false.
        /// </summary>
        public static bool IsGooglePlayStoreSelected()
        {
            var currentAppStore = StandardPurchasingModule.Instance().appStore;
            return Application.platform == RuntimePlatform.Android && currentAppStore == AppStore.GooglePlay;
        }

        /// <summary>
        /// Linear search that returns the first entry whose storeProductID matches, or null when
        /// none does. Both PurchaseProduct and AddTransaction depend on it to keep entries unique
        /// per product.
        /// </summary>
        IAPData GetIAPDataByStoreProductID(string storeProductID)
        {
            IAPData data = null;
            for (int i = 0; i < _iapDatas.Count; i++)
            {
                var info = _iapDatas.objectValue<IAPData>(i);
                if (info.storeProductID.Equals(storeProductID))
                {
                    data = info;
                    break;
                }
            }
            return data;
        }

        /// <summary>
        /// The validation handlers use this to find the entry from the transactionId request
        /// parameter. It returns null if the entry is gone or the ID differs.
        /// </summary>
        IAPData GetIAPDataByTransactionID(string transactionID)
        {
            IAPData data = null;
            for (int i = 0; i < _iapDatas.Count; i++)
            {
                var info = _iapDatas.objectValue<IAPData>(i);
                if (info.transactionID.Equals(transactionID))
                {
                    data = info;
                    break;
                }
            }
            return data;
        }

        /// <summary>
        /// Returns null until OnInitialized has stored the controller.
        /// </summary>
        public Product[] GetProducts()
        {
            if (_controller == null) return null;
            return _controller.products.all;
        }

        /// <summary>
        /// Looks the product up by store-specific ID, which is the config's productIdentifier and
        /// not the numeric productId.
        /// </summary>
        public Product GetProduct(string storeProductID)
        {
            if (_controller == null) return null;
            return _controller.products.WithStoreSpecificID(storeProductID);
        }

        /// <summary>
        /// Each config entry is registered under its numeric productId turned into a string, with
        /// the same productIdentifier used for both the Apple and Google stores. For example,
        /// {productId: 12, productIdentifier: "gem_pack", productType: 0} becomes product "12", a
        /// Consumable, known to both stores as "gem_pack". UnityPurchasing.Initialize finishes
        /// asynchronously, and until then _controller is null and purchases are refused.
        /// </summary>
        protected override void OnInit()
        {
            Debug.Log("IAPManager OnInit");
            BuglyAgent.PrintLog(LogSeverity.LogInfo, "IAPManager OnInit");

            _iapDatas = new List<IAPData>();

            var module = StandardPurchasingModule.Instance();
            var builder = ConfigurationBuilder.Instance(module);
            m_IsGooglePlayStoreSelected = IsGooglePlayStoreSelected();
            var appIdentifier = Application.identifier;
            // Created before the catalog is built so it is ready for any purchase the store
            // re-delivers right after initialization.
            validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), UnityChannelTangle.Data(), appIdentifier);

            BuglyAgent.PrintLog(LogSeverity.LogInfo, "Request items:");

            var configs = DataHandler<ShopDataHandler>.Instance.IAPProductConfigs;
            for (int i = 0; i < configs.Count; ++i)
            {
                var dict = configs.dictionaryValue<Dictionary<string, object>>(i);
                int productId = dict.intValue("productId");
                string productIdentifier = dict.stringValue("productIdentifier");
                var productType = (ProductType)dict.intValue("productType");

                builder.AddProduct(productId.toString(),
                    productType,
                    new IDs {
                        {productIdentifier, AppleAppStore.Name},
                        {productIdentifier, GooglePlay.Name},
                    });

                BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "productId: {0}, productIdentifier: {1} productType: {2}", productId, productIdentifier, productType);
            }

            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Stores the controller and extensions that every later purchase, restore and confirm step
        /// needs, then posts "PurchaseInitialized" through InitUI. The loop after that only logs
        /// product and subscription details and changes no state.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
            m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();
            
            InitUI(controller.products.all);

            // Deferred purchases, such as ones awaiting approval, are only logged by OnDeferred.
            m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

            // Maps store-specific IDs to introductory price JSON. It is used only to build
            // SubscriptionManager for subscriptions that have receipts.
            var dict = m_AppleExtensions.GetIntroductoryPriceDictionary();
            Debug.Log("Available items:");
            BuglyAgent.PrintLog(LogSeverity.LogInfo, "Available items:");
            foreach (var item in controller.products.all) {
                if (item.availableToPurchase) {
                    var msg = string.Join(" - ",
                        new[]{
                            item.metadata.localizedTitle,
                            item.metadata.localizedDescription,
                            item.metadata.isoCurrencyCode,
                            item.metadata.localizedPrice.ToString(),
                            item.metadata.localizedPriceString,
                            item.transactionID,
                            item.receipt
                        });

                    Debug.Log(msg);

                    BuglyAgent.PrintLog(LogSeverity.LogInfo, msg);

                    if (item.receipt != null) {
                        if (item.definition.type == ProductType.Subscription) {
                            if (checkIfProductIsAvailableForSubscriptionManager(item.receipt)) {
                                // Gets null when the dictionary is missing or has no entry for
                                // this product, and SubscriptionManager is then built without
                                // introductory price data.
                                string intro_json = (dict == null || !dict.ContainsKey(item.definition.storeSpecificId)) ? null : dict [item.definition.storeSpecificId];
                                var subscriptionManager = new SubscriptionManager(item, intro_json);
                                var info = subscriptionManager.getSubscriptionInfo();
                                Debug.Log("product id is: " + info.getProductId());
                                Debug.Log("purchase date is: " + info.getPurchaseDate());
                                Debug.Log("subscription next billing date is: " + info.getExpireDate());
                                Debug.Log("is subscribed? " + info.isSubscribed().ToString());
                                Debug.Log("is expired? " + info.isExpired().ToString());
                                Debug.Log("is cancelled? " + info.isCancelled());
                                Debug.Log("product is in free trial peroid? " + info.isFreeTrial());
                                Debug.Log("product is auto renewing? " + info.isAutoRenewing());
                                Debug.Log("subscription remaining valid time until next billing date is: " + info.getRemainingTime());
                                Debug.Log("is this product in introductory price period? " + info.isIntroductoryPricePeriod());
                                Debug.Log("the product introductory localized price is: " + info.getIntroductoryPrice());
                                Debug.Log("the product introductory price period is: " + info.getIntroductoryPricePeriod());
                                Debug.Log("the number of product introductory price period cycles is: " + info.getIntroductoryPricePeriodCycles());
                            } else {
                                Debug.Log("This product is not available for SubscriptionManager class, only products that are purchase by 1.19+ SDK can use this class.");
                            }
                        } else {
                            Debug.Log("the product is not a subscription product");
                        }
                    } else {
                        Debug.Log("the product should have a valid receipt");
                    }
                }
            }
        }
        
        /// <summary>
        /// Decodes the receipt JSON, which must have both "Store" and "Payload". For Google Play it
        /// decodes three nested JSON strings in turn: Payload, then its "json" field, then that
        /// object's "developerPayload". It returns true only if the last one holds both
        /// "is_free_trial" and "has_introductory_price_trial". Apple App Store, Amazon and Mac App
        /// Store receipts pass with any non-null payload. Any other store, or a null payload, gives
        /// false.
        /// </summary>
        private bool checkIfProductIsAvailableForSubscriptionManager(string receipt) {
            var receipt_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);
            if (!receipt_wrapper.ContainsKey("Store") || !receipt_wrapper.ContainsKey("Payload")) {
                Debug.Log("The product receipt does not contain enough information");
                return false;
            }
            var store = (string)receipt_wrapper ["Store"];
            var payload = (string)receipt_wrapper ["Payload"];

            if (payload != null) {
                switch (store) {
                case GooglePlay.Name:
                    {
                        var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
                        if (!payload_wrapper.ContainsKey("json")) {
                            Debug.Log("The product receipt does not contain enough information, the 'json' field is missing");
                            return false;
                        }
                        var original_json_payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode((string)payload_wrapper ["json"]);
                        if (original_json_payload_wrapper == null || !original_json_payload_wrapper.ContainsKey("developerPayload")) {
                            Debug.Log("The product receipt does not contain enough information, the 'developerPayload' field is missing");
                            return false;
                        }
                        var developerPayloadJSON = (string)original_json_payload_wrapper ["developerPayload"];
                        var developerPayload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(developerPayloadJSON);
                        if (developerPayload_wrapper == null || !developerPayload_wrapper.ContainsKey("is_free_trial") || !developerPayload_wrapper.ContainsKey("has_introductory_price_trial")) {
                            Debug.Log("The product receipt does not contain enough information, the product is not purchased using 1.19 or later");
                            return false;
                        }
                        return true;
                    }
                case AppleAppStore.Name:
                case AmazonApps.Name:
                case MacAppStore.Name:
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The product list is not used, and the only effect is the "PurchaseInitialized"
        /// notification.
        /// </summary>
        void InitUI(IEnumerable<Product> items)
        {
            NotificationCenter.Default.Post("PurchaseInitialized");
        }

        /// <summary>
        /// Does nothing before initialization, while the Apple extension is still null.
        /// </summary>
        public void SetApplicationUserName(string userId)
        {
            if (m_AppleExtensions != null) {
                m_AppleExtensions.SetApplicationUsername(userId);
            }
        }

        /// <summary>
        /// True on Apple platforms and Windows Store players, where restoring has to be requested
        /// explicitly, and false elsewhere, including Android.
        /// </summary>
        public bool NeedRestoreButton()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.tvOS ||
                Application.platform == RuntimePlatform.WSAPlayerX86 ||
                Application.platform == RuntimePlatform.WSAPlayerX64 ||
                Application.platform == RuntimePlatform.WSAPlayerARM;
        }

        /// <summary>
        /// Returns false when an entry for this store product already exists, so a second purchase
        /// of the same product cannot start while one is pending. It also returns false when the
        /// store is not initialized or does not know the product. Otherwise it records the entry,
        /// starts the purchase and shows the loading indicator. The outcome arrives later through
        /// ProcessPurchase or OnPurchaseFailed.
        /// </summary>
        public bool PurchaseProduct(string storeProductID)
        {
            IAPData data = GetIAPDataByStoreProductID(storeProductID);
            if (data != null)
            {
                return false;
            }
            Debug.LogFormat("GetIAPDataByStoreProductID {0}", storeProductID);
            BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "GetIAPDataByStoreProductID {0}", storeProductID);

            var product = GetProduct(storeProductID);
            if (product == null || _controller == null)
            {
                return false;
            }

            data = AddTransaction(product);
            _controller.InitiatePurchase(product);
            NotificationCenter.Default.Post("NetworkLoading", null, true);
            BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "InitiatePurchase {0}", storeProductID);
            return true;
        }

        /// <summary>
        /// Returning Pending leaves the store transaction open so it can be confirmed later through
        /// ConfirmPendingPurchase in RemoveTransaction. Complete, returned only when Google receipt
        /// validation fails, finishes it at once without granting content.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug.Log("Purchase OK: " + e.purchasedProduct.definition.storeSpecificId);
            Debug.Log("Receipt: " + e.purchasedProduct.receipt);

            BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "Purchase OK: {0}", e.purchasedProduct.definition.storeSpecificId);
            BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "Receipt: {0}", e.purchasedProduct.receipt);

            // Creates the entry when the purchase did not start in PurchaseProduct, for example a
            // transaction re-delivered at startup, and reuses the existing entry otherwise.
            var data = AddTransaction(e.purchasedProduct);
            if (data == null)
            {
                return PurchaseProcessingResult.Pending;
            }
            // A Verifying entry already has a server request out, so a repeat delivery is left
            // pending and not sent again.
            if (data.status == IAPStatus.Verifying)
            {
                return PurchaseProcessingResult.Pending;
            }
            // Copies the purchase result into the entry first, because the validation request
            // reads the entry's transactionID, price, currency and receipt.
            data.CompleteTransaction(e.purchasedProduct);
            data.VerifyTransaction(e.purchasedProduct);

            // Without loaded user data the server cannot be asked yet, so the purchase stays open
            // in the store.
            if (DataHandler<UserDataHandler>.Instance.IsNullData)
            {
                return PurchaseProcessingResult.Pending;
            }

            // On iOS the receipt goes straight to the server with no local check.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                AppleIAPValidating(data);
            }
            else if (m_IsGooglePlayStoreSelected)
            {
                try {
                    // Validate throws IAPSecurityException for a receipt that fails the local
                    // check. The loop after it only logs the parsed receipts.
                    var validResult = validator.Validate(e.purchasedProduct.receipt);
                    Debug.Log("Receipt is valid. Contents:");
                    foreach (IPurchaseReceipt productReceipt in validResult) {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                        if (null != google) {
                            Debug.Log(google.purchaseState);
                            Debug.Log(google.purchaseToken);
                        }
                        UnityChannelReceipt unity = productReceipt as UnityChannelReceipt;
                        if (null != unity) {
                            Debug.Log(unity.productID);
                            Debug.Log(unity.purchaseDate);
                            Debug.Log(unity.transactionID);
                        }

                        AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
                        if (null != apple) {
                            Debug.Log(apple.originalTransactionIdentifier);
                            Debug.Log(apple.subscriptionExpirationDate);
                            Debug.Log(apple.cancellationDate);
                            Debug.Log(apple.quantity);
                        }
                    }
                    // The receipt passed the local check, so the server decides, and the store
                    // transaction stays open until GoogleIAPValidatingHandler runs.
                    GoogleIAPValidating(data);
                    return PurchaseProcessingResult.Pending;
                } catch (IAPSecurityException ex) {
                    Debug.Log("Invalid receipt, not unlocking content. " + ex);
                    BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "Invalid receipt, not unlocking content. {0}", ex);
                    // RemoveTransaction confirms and drops the entry only if its status is already
                    // Verified or VerifyFailed. The loading indicator is cleared either way.
                    RemoveTransaction(data);
                    NotificationCenter.Default.Post("NetworkLoading", null, false);
                    return PurchaseProcessingResult.Complete;
                }
            }
            // Reached after the iOS request is sent and on any other platform, and the transaction
            // stays open.
            return PurchaseProcessingResult.Pending;
        }

        /// <summary>
        /// Uses the Apple extension stored by OnInitialized, and the callback receives the restore
        /// result flag.
        /// </summary>
        public void RestorePurchasedProducts(Action<bool> callback)
        {
            m_AppleExtensions.RestoreTransactions(callback);
        }

        /// <summary>
        /// Sends product, transaction, price, currency and receipt to the server's
        /// "iosIapValidating" action. PopupType None keeps the request layer from showing its own
        /// error popup, because the handler reports errors itself. The handler finds the entry
        /// again through the transactionId parameter.
        /// </summary>
        void AppleIAPValidating(IAPData data)
        {
            BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "AppleIAPValidating. productId: {0}, transactionId: {1}, storeProductId: {2}", data.productId, data.transactionID, data.storeProductID);

            var webSocket = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModulePay, "iosIapValidating", AppleIAPValidatingHandler);

            webSocket.SetParams("productId", data.productId);
            webSocket.SetParams("transactionId", data.transactionID);
            webSocket.SetParams("storeProductId", data.storeProductID);
            webSocket.SetParams("price", data.price);
            webSocket.SetParams("currency", data.currency);
            webSocket.SetParams("receiptData", data.receipt);
            webSocket.PopupType = GameHTTP.ErrorPopupType.None;
            webSocket.RequestStart();
        }

        /// <summary>
        /// ErrorCode 0 means the server handled the request, and its "status" field then decides
        /// success (0) or failure. Any other ErrorCode marks the entry VerifyUnkown and skips
        /// RemoveTransaction, so the entry and the store transaction both stay open. The loading
        /// indicator is cleared and "PurchaseResult" is posted in every case.
        /// </summary>
        void AppleIAPValidatingHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
        {
            var transactionId = request.Params.stringValue("transactionId");
            var data = GetIAPDataByTransactionID(transactionId);
            BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "AppleIAPValidatingHandler. transactionId: {0}, response.ErrorCode: {1}", transactionId, response.ErrorCode);

            if (response.ErrorCode == 0)
            {
                var serverData = response.Data.toDictionary();

                var changeObject = serverData.dictionaryValue("changeObject");
                if (changeObject != null)
                {
                    // Server-side changes in "changeObject" are applied to local game state before
                    // the verification outcome is recorded.
                    ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
                }

                int status = serverData.intValue("status");
                BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "AppleIAPValidatingHandler. status code: {0}", status);

                if (status == 0)
                {
                    data.VerifySuccess();
                    // Purchase tracking is reported only for a verified purchase.
                    GameSDK.ChannelManager.Instance.TrackingPurchaseEvent(data);
                }
                else
                {
                    data.VerifyFailed();
                }
                RemoveTransaction(data);
            }
            else
            {
                data.VerifyUnkown();
                SendErrorMsg(response.ErrorCode.toInt(), string.Empty);
            }
            NotificationCenter.Default.Post("NetworkLoading", null, false);
            NotificationCenter.Default.Post("PurchaseResult", request, response);
        }

        void GoogleIAPValidating(IAPData data)
        {
            BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "GoogleIAPValidating. productId: {0}, transactionId: {1}, storeProductId: {2}", data.productId, data.transactionID, data.storeProductID);

            var webSocket = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModulePay, "googleIapValidating", GoogleIAPValidatingHandler);

            webSocket.SetParams("productId", data.productId);
            webSocket.SetParams("transactionId", data.transactionID);
            webSocket.SetParams("storeProductId", data.storeProductID);
            webSocket.SetParams("price", data.price);
            webSocket.SetParams("currency", data.currency);
            webSocket.SetParams("receiptData", data.receipt);
            webSocket.PopupType = GameHTTP.ErrorPopupType.None;
            webSocket.RequestStart();
        }

        /// <summary>
        /// Works like the Apple handler, except there is no "status" field. ErrorCode 0 counts as
        /// verified and any other code as failed, and RemoveTransaction is called in both cases.
        /// </summary>
        void GoogleIAPValidatingHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
        {
            var transactionId = request.Params.stringValue("transactionId");
            var data = GetIAPDataByTransactionID(transactionId);
            BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "GoogleIAPValidatingHandler. transactionId: {0}, response.ErrorCode: {1}", transactionId, response.ErrorCode);

            if (response.ErrorCode == 0)
            {
                var serverData = response.Data.toDictionary();

                var changeObject = serverData.dictionaryValue("changeObject");
                if (changeObject != null)
                {
                    ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
                }

                data.VerifySuccess();
                GameSDK.ChannelManager.Instance.TrackingPurchaseEvent(data);
            }
            else
            {
                data.VerifyFailed();
                SendErrorMsg(response.ErrorCode.toInt(), string.Empty);
            }
            RemoveTransaction(data);
            NotificationCenter.Default.Post("NetworkLoading", null, false);
            NotificationCenter.Default.Post("PurchaseResult", request, response);
        }

        /// <summary>
        /// Keyed by the product's store-specific ID, so repeated deliveries of the same product
        /// share one entry.
        /// </summary>
        IAPData AddTransaction(Product product)
        {
            var data = GetIAPDataByStoreProductID(product.definition.storeSpecificId);
            if (data == null)
            {
                data = AddIAPData(product);
            }
            return data;
        }

        /// <summary>
        /// Acts only on the two final statuses. It confirms the pending purchase with the store
        /// first, then drops the entry. Any other status leaves both the store transaction and the
        /// entry untouched.
        /// </summary>
        void RemoveTransaction(IAPData iapData)
        {
            if (iapData.status == IAPStatus.Verified || iapData.status == IAPStatus.VerifyFailed)
            {
                var product = GetProduct(iapData.storeProductID);
                _controller.ConfirmPendingPurchase(product);

                RemoveIAPData(iapData);
            }
        }

        IAPData AddIAPData(Product product)
        {
            var data = new IAPData(product);
            _iapDatas.Add(data);
            return data;
        }

        /// <summary>
        /// A null or already removed entry is ignored.
        /// </summary>
        void RemoveIAPData(IAPData iapData)
        {
            if (_iapDatas.Contains(iapData))
            {
                _iapDatas.Remove(iapData);
            }
        }

        /// <summary>
        /// Only logs the failure reason. No notification is posted, so listeners waiting for
        /// "PurchaseInitialized" get nothing.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning("Billing failed to initialize!");
            BuglyAgent.PrintLog(LogSeverity.LogError, "Billing failed to initialize!");
            switch (error)
            {
                case InitializationFailureReason.AppNotKnown:
                    Debug.LogWarning("Is your App correctly uploaded on the relevant publisher console?");
                    BuglyAgent.PrintLog(LogSeverity.LogError, "Is your App correctly uploaded on the relevant publisher console?");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    Debug.LogWarning("Billing disabled!");
                    BuglyAgent.PrintLog(LogSeverity.LogError, "Billing disabled!");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    Debug.LogWarning("No products available for purchase!");
                    BuglyAgent.PrintLog(LogSeverity.LogError, "No products available for purchase!");
                    break;
            }
        }

        /// <summary>
        /// A cancellation by the user is not reported as an error. Other failures send the store's
        /// failure reason number as the error code. The entry is dropped in every case so the same
        /// product can be bought again.
        /// </summary>
        public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
        {
            if (r != PurchaseFailureReason.UserCancelled)
            {
                string message = string.Format("Purchase failed: {0}, Purchase Failure Reason: {1}", item.definition.storeSpecificId, r);
                Debug.LogError(message);
                BuglyAgent.PrintLog(LogSeverity.LogError, message);

                SendErrorMsg((int)r, string.Empty);
            }

            var data = GetIAPDataByStoreProductID(item.definition.storeSpecificId);
            RemoveIAPData(data);
            NotificationCenter.Default.Post("NetworkLoading", null, false);
            NotificationCenter.Default.Post("PurchaseFailed", item, r);
        }

        void OnDeferred(Product item)
        {
            Debug.Log("Purchase deferred: " + item.definition.storeSpecificId);
        }

        /// <summary>
        /// Builds a localized subject, apology text and a diagnostic line. The diagnostic line
        /// holds the user's hashId, app version, error message, error code, device model and OS,
        /// with "unknown" for a null device or OS string.
        /// </summary>
        void SendErrorMsg(int errorCode, string errorMsg)
        {
            string subject = string.Format(Common.LocalizedStringForKey("{0} purchase feedback"), Common.LocalizedStringForKey("AppName"));
            string message = Common.LocalizedStringForKey("sorry, purchase met some problem, try it later or contact support@game-studio.example");
            string feedback = string.Format(Common.LocalizedStringForKey("userId:{0}, version:{1}, errorMsg:{2}, errorCode:{3}, device:{4}, system:{5}"),
                                  DataHandler<UserDataHandler>.Instance.GameUserData.hashId,
                                  Application.version,
                                  errorMsg,
                                  errorCode,
                                  SystemInfo.deviceModel ?? "unknown",
                                  SystemInfo.operatingSystem ?? "unknown");
            
            SendFeedback(subject, message, feedback, Common.LocalizedStringForKey("OkTitle"), Common.LocalizedStringForKey("CancelTitle"), Common.LocalizedStringForKey("OkTitle"));
        }

        /// <summary>
        /// Packs the texts and the localized button labels into a dictionary, serializes it to JSON
        /// and writes the result to the error log.
        /// </summary>
        public void SendFeedback(string subject,string message,string feedback,string okTitle,string cancelTitle,string confirmTitle)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>() {
                { "subject", subject },
                { "message", message },
                { "feedback", feedback },
                { "okTitle", okTitle },
                { "cancelTitle", cancelTitle },
                { "confirmTitle", confirmTitle },
                { "CancelEmail", Common.LocalizedStringForKey("CancelEmail") },
                { "SaveEmail", Common.LocalizedStringForKey("SaveEmail") },
                { "Thank you", Common.LocalizedStringForKey("Thank you") },
                {
                    "FailEmail",
                    Common.LocalizedStringForKey("FailEmail")
                }
            };
            var str = JsonParse.SerializeObject(dic);
            Debug.LogError(str);
        }

        public void SendMail(string subject,string message,string feedback,string okTitle,string cancelTitle,string confirmTitle)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>() {
                { "subject", subject },
                { "message", message },
                { "feedback", feedback },
                { "okTitle", okTitle },
                { "cancelTitle", cancelTitle },
                { "confirmTitle", confirmTitle },
                { "CancelEmail", Common.LocalizedStringForKey("CancelEmail") },
                { "SaveEmail", Common.LocalizedStringForKey("SaveEmail") },
                { "Thank you", Common.LocalizedStringForKey("Thank you") },
                {
                    "FailEmail",
                    Common.LocalizedStringForKey("FailEmail")
                }
            };
            var str = JsonParse.SerializeObject(dic);
        }
    }
}

using UnityEngine.Purchasing;

namespace GamePurchasing
{
    /// <summary>
    /// One store purchase that IAPManager tracks from its start until the game server has verified
    /// its receipt: the product's ids and price, and, once the store completed it, its transaction
    /// and receipt. status walks None → Verifying → Verified or VerifyFailed; an unknown server
    /// answer puts it back to None so the store's next delivery is verified again.
    /// </summary>
    public class IAPData
    {
        /// <summary>
        /// The game's own product id (the product definition's id).
        /// </summary>
        public string productId { get; private set; }
        public string storeProductID { get; private set; }
        public string transactionID { get; private set; }
        public string receipt { get; private set; }
        public decimal price { get; private set; }
        public string currency { get; private set; }
        public IAPStatus status { get; private set; }

        public IAPData(Product product)
        {
            productId = product.definition.id;
            storeProductID = product.definition.storeSpecificId;
            transactionID = product.transactionID ?? string.Empty;
            receipt = product.receipt;
            price = product.metadata.localizedPrice;
            currency = product.metadata.isoCurrencyCode;
            status = IAPStatus.None;
        }

        /// <summary>
        /// The store finished the purchase: its transaction and receipt are taken over.
        /// </summary>
        public void CompleteTransaction(Product product)
        {
            transactionID = product.transactionID ?? string.Empty;
            receipt = product.receipt;
        }

        /// <summary>
        /// The receipt goes to the server for verification.
        /// </summary>
        public void VerifyTransaction(Product product)
        {
            status = IAPStatus.Verifying;
        }

        public void VerifySuccess()
        {
            status = IAPStatus.Verified;
        }

        public void VerifyFailed()
        {
            status = IAPStatus.VerifyFailed;
        }

        public void VerifyUnkown()
        {
            status = IAPStatus.None;
        }
    }
}

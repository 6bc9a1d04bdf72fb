using System;
using System.Collections.Generic;
using System.Reflection;
using GameLib.NotificationCenter;
using GamePurchasing;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[Collection("EngineHost")]
public class PurchaseTests
{
    const string StoreId = "com.example.gold1";

    /// <summary>
    /// Hands the shop handler the product config that IAPManager registers with the store.
    /// ShopDataHandler is internal to the game, so its config is loaded through reflection.
    /// </summary>
    static void LoadShopConfig(string json)
    {
        Type shopType = typeof(IAPManager).Assembly.GetType("ShopDataHandler", true);
        object shop = typeof(DataHandler<>).MakeGenericType(shopType).GetProperty("Instance").GetValue(null);
        MethodInfo onLoadConfig = shopType.GetMethod("OnLoadConfig", BindingFlags.Instance | BindingFlags.NonPublic);
        onLoadConfig.Invoke(shop, new object[] { new TextAsset(json) });
    }

    [Fact]
    public void PurchaseThroughIAPManagerAnswersUnpaidAndGrantsNothing()
    {
        // A purchase is only offered to a signed-in player; the failure report names the player.
        using GuestLogin game = new GuestLogin();
        LoadShopConfig("{\"config\":{\"101\":{\"productId\":101,\"productIdentifier\":\"" + StoreId + "\",\"productType\":0,\"order\":1,\"visible\":true,\"price\":0.99}}}");

        object owner = new object();
        int initialized = 0;
        int verified = 0;
        List<object[]> failed = new List<object[]>();
        NotificationCenter.Default.Register("PurchaseInitialized", owner, msg => initialized++);
        NotificationCenter.Default.Register("PurchaseResult", owner, msg => verified++);
        NotificationCenter.Default.Register("PurchaseFailed", owner, msg =>
        {
            Product source = msg.Source as Product;
            if (source != null && source.definition.storeSpecificId == StoreId) failed.Add(new object[] { source, msg.UserInfo });
        });
        try
        {
            IAPManager iap = new IAPManager();
            Assert.False(iap.PurchaseProduct(StoreId));   // the store has not answered yet
            GuestLogin.RunUntil(() => iap.GetProduct(StoreId) != null, 100);
            Assert.NotEqual(0, initialized);
            Product product = iap.GetProduct(StoreId);
            Assert.NotNull(product);

            Assert.True(iap.PurchaseProduct(StoreId));
            Assert.False(iap.PurchaseProduct(StoreId));   // one purchase of a product at a time
            EngineHost.Step();

            Assert.Single(failed);
            Assert.Same(product, failed[0][0]);
            Assert.Equal(PurchaseFailureReason.PaymentDeclined, failed[0][1]);
            Assert.Equal(0, verified);
            Assert.Null(product.receipt);
            // The failed purchase is no longer tracked, so the player may try again.
            Assert.True(iap.PurchaseProduct(StoreId));
            EngineHost.Step();
            Assert.Equal(2, failed.Count);
            Assert.Equal(0, verified);
        }
        finally
        {
            NotificationCenter.Default.RemoveRegister(owner);
        }
    }
}

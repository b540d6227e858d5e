/*
 * The store: initialises Unity IAP with the game's products and buys them. A purchase's success
 * callback, or for the packs that GameManager grants itself its callback there, runs only when
 * the store reports the purchase.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IapControl : MonoBehaviour, IStoreListener
{
    public static IapControl Instance;
    public string[] productIds;
    /// <summary>
    /// Stays null until the store calls OnInitialized, so BuyProductID needs initialisation to have
    /// finished first.
    /// </summary>
    IStoreController controller;
    /// <summary>
    /// Holds one pending callback; a second BuyProductID before the first purchase completes
    /// replaces it.
    /// </summary>
    Action onSuccess;

    void Awake()
    {
        Instance = this;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in productIds)
        {
            // Every id is registered as a consumable, so each can be bought again.
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string id, Action onSuccess = null)
    {
        this.onSuccess = onSuccess;
        controller.InitiatePurchase(id);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        GameManager gm = GameManager.Instance;
        // Only these four ids grant through GameManager; any other id is still counted and still
        // runs the pending callback.
        switch (e.purchasedProduct.definition.id)
        {
            case "x5profits":
                gm.CallBackBuyCowx5();
                break;
            case "x2seed":
                gm.CallBackBuyCowx2();
                break;
            case "greentrash":
                gm.CallBuyGreenTrash();
                break;
            case "supertrash":
                gm.CallBuySupperTrash();
                break;
        }
        // Counted after the grant, for every processed purchase.
        gm.dataConfig.countIap++;
        onSuccess?.Invoke();
        // Cleared so the callback runs once and cannot fire for a later purchase.
        onSuccess = null;
        // Complete tells the store the purchase has been handled, so it is not delivered to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // A failed purchase drops the callback so it cannot run when a later purchase succeeds.
        onSuccess = null;
        GameManager.Instance.uIControl.ShowNoti(GameManager.Instance.uIControl.likeSpr, "Purchase failed", 1);
    }
}

/*
 * Implements IStoreAdapter on top of Soomla. Awake registers this object as StoreAPIManager's
 * adapter, Init initializes Soomla with StoreAsset, and Start subscribes to Soomla store events.
 * Buy remembers the caller's callback and asks Soomla to buy by item id. The market started,
 * cancelled and purchase events then become StoreAPIPurchaseStatus calls on that callback,
 * carrying an Item built from the Soomla item's id and name. Only one callback is held, so a
 * second Buy replaces the first before its events arrive.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;
public class SoomlaStoreAdapter : MonoBehaviour,IStoreAdapter {

    private IStoreAPIPuchaseCallback purchaseMarketCallback;

    void Awake() {
        // Registering in Awake lets StoreAPIManager forward calls made from other components'
        // Start methods.
        Singleton<StoreAPIManager>.Instance.Adapter = this;
    }

    // Use this for initialization
    void Start() {
        // Handlers attach in Start, so Soomla events raised before this point are not received
        // here.
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        StoreEvents.OnBillingNotSupported += OnBillingNotSupported;
        StoreEvents.OnBillingSupported += OnBillingSupported;
        StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
        StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;
        StoreEvents.OnMarketItemsRefreshFinished += OnMarketItemsRefreshFinished;
        StoreEvents.OnMarketItemsRefreshFailed += OnMarketItemsRefreshFailed;
        StoreEvents.OnMarketItemsRefreshStarted += OnMarketItemsRefreshStarted;
    }

    private void OnMarketItemsRefreshStarted() {

    }

    private void OnMarketItemsRefreshFailed(string action) {

    }

    private void OnMarketItemsRefreshFinished(List<MarketItem> items) {

    }

    private void OnUnexpectedStoreError(int errorCode) {
        Debug.LogWarning(errorCode);
    }

    private void OnSoomlaStoreInitialized() {
        // Once Soomla is ready, its local inventory is refreshed.
        StoreInventory.RefreshLocalInventory();
    }

    private void OnBillingNotSupported() {

    }

    private void OnBillingSupported() {

    }

    public void Buy(IItem item, IStoreAPIPuchaseCallback callback) {
        purchaseMarketCallback = callback;
        StoreInventory.BuyItem(item.Id);
    }

    public void Buy(IItem item, IStoreAPIPuchaseCallback callback, string payload) {
        purchaseMarketCallback = callback;
        StoreInventory.BuyItem(item.Id, payload);
    }

    private void OnMarketPurchaseCancelled(PurchasableVirtualItem item) {
        // These events fire for any purchase. Before any Buy there is no callback and the event is
        // dropped. Started and cancelled pass a null payload and an empty extras dictionary.
        if (purchaseMarketCallback != null)
            purchaseMarketCallback.Call(StoreAPIPurchaseStatus.Cenceled, new Item(item.ID, item.Name), null, new Dictionary<string, string>());
    }

    private void OnMarketPurchaseStarted(PurchasableVirtualItem item) {
        if (purchaseMarketCallback != null)
            purchaseMarketCallback.Call(StoreAPIPurchaseStatus.Started, new Item(item.ID, item.Name), null, new Dictionary<string, string>());
    }

    /// <summary>
    /// Success passes Soomla's payload and extras through unchanged; the stored callback is kept
    /// afterwards, so later events still reach it.
    /// </summary>
    private void OnMarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> extra) {
        if (purchaseMarketCallback != null)
            purchaseMarketCallback.Call(StoreAPIPurchaseStatus.Success, new Item(item.ID, item.Name), payload, extra);
    }

    public void Init() {
        StoreAsset asset = new StoreAsset();
        SoomlaStore.Initialize(asset);
    }

    public void GetItems() {

    }

    public void HaveItem() {

    }

}

/*
 * A singleton front for in-app purchases that forwards Init and Buy to whichever IStoreAdapter is
 * assigned to Adapter. SoomlaStoreAdapter assigns itself in its Awake.
 */
using UnityEngine;
using Soomla.Store;
public enum StoreAPIPurchaseStatus {
    Started,
    Cenceled,
    Failed,
    Success
}

public class StoreAPIManager : Singleton<StoreAPIManager> {
    public IStoreAdapter Adapter;

    void Awake() {
        DestroIfDuplicate(this);
    }

    public void Init() {
        Adapter.Init();
    }

    public void Buy(IItem item, IStoreAPIPuchaseCallback callback) {
        Adapter.Buy(item, callback);
    }

    public void Buy(IItem item, IStoreAPIPuchaseCallback callback, string payload) {
        Adapter.Buy(item, callback, payload);
    }
}

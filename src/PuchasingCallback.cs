/*
 * Adapts a plain delegate to the IStoreAPIPuchaseCallback interface that store adapters call on
 * each purchase state change. Callers can pass a method or lambda instead of implementing the
 * interface.
 */
using System.Collections.Generic;

public interface IStoreAPIPuchaseCallback {
    void Call(StoreAPIPurchaseStatus status, IItem item, string payload, Dictionary<string, string> extra);
}

public class PuchasingCallback : IStoreAPIPuchaseCallback {

    public delegate void Callback(StoreAPIPurchaseStatus status, IItem item, string payload, Dictionary<string, string> extra);

    private Callback callback;

    public PuchasingCallback(Callback callback) {
        this.callback = callback;
    }

    /// <summary>
    /// Forwards every argument unchanged; if the constructor was given null, invoking it here
    /// throws NullReferenceException.
    /// </summary>
    public void Call(StoreAPIPurchaseStatus status, IItem item, string payload, Dictionary<string, string> extra) {
        callback(status, item, payload, extra);
    }
}

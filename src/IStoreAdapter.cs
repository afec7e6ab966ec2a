/// <summary>
/// A store back end that buys an IItem, reporting to a callback, with an optional payload.
/// </summary>
public interface IStoreAdapter {
    void Init();
    void Buy(IItem item, IStoreAPIPuchaseCallback callback);
    void Buy(IItem item, IStoreAPIPuchaseCallback callback, string payload);
}

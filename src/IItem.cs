/// <summary>
/// Read-only ID, name, SKU and price of something sold.
/// </summary>
public interface IItem {
    string Id { get; }
    string Name { get; }
    string Sku { get; }
    float Price { get; }
}

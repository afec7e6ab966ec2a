/*
 * A plain IItem value made of an id and name, optionally with a store SKU and price.
 */
using UnityEngine;

public class Item : IItem {
    private string id;

    public string Id {
        get {
            return id;
        }
    }

    private string name;

    public string Name {
        get {
            return name;
        }
    }

    private string sku;

    public string Sku {
        get {
            return sku;
        }
    }

    private float price;


    public float Price {
        get {
            return price;
        }
    }


    /// <summary>
    /// With this constructor Sku stays null and Price stays 0; the store adapter uses it to report
    /// Soomla items by id and name only.
    /// </summary>
    public Item(string id, string name) {
        this.id = id;
        this.name = name;
    }

    public Item(string id, string name,string sku,float price) {
        this.id = id;
        this.name = name;
        this.sku = sku;
        this.price = price;
    }
}

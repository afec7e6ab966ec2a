/*
 * Three fixed catalog entries for the egrang goods, each exposing compile-time constants through
 * the IItem properties. StoreAsset builds its Soomla goods and category from these same constants.
 * ID is the Soomla item id passed to purchases, and SKU is the market product id; here both hold
 * the same text. DESCRIPTION is not part of IItem and is read by StoreAsset.
 */
using UnityEngine;

public class EGRANG_ONE:IItem {
    public const string ID = "egrang_1";
    public const string NAME = "Egrang 1";
    public const string DESCRIPTION = "Desc Egrang 1";
    /// <summary>
    /// Becomes the MarketItem price in StoreAsset; all three goods use 0.99.
    /// </summary>
    public const float PRICE = 0.99f;
    public const string SKU = "egrang_1";

    public string Id {
        get {
            return ID;
        }
    }

    public string Name {
        get {
            return NAME;
        }
    }

    public string Sku {
        get {
            return SKU;
        }
    }

    public float Price {
        get {
            return PRICE;
        }
    }
}

public class EGRANG_THREE:IItem {
    public const string ID = "egrang_3";
    public const string NAME = "Egrang 3";
    public const string DESCRIPTION = "Desc Egrang 3";
    public const float PRICE = 0.99f;
    /// <summary>
    /// SKU must match the product registered with the market for this good.
    /// </summary>
    public const string SKU = "egrang_3";

    public string Id {
        get {
            return ID;
        }
    }

    public string Name {
        get {
            return NAME;
        }
    }

    public string Sku {
        get {
            return SKU;
        }
    }

    public float Price {
        get {
            return PRICE;
        }
    }
}

public class EGRANG_TWO:IItem {
    public const string ID = "egrang_2";
    public const string NAME = "Egrang 2";
    public const string DESCRIPTION = "Desc Egrang 2";
    public const float PRICE = 0.99f;
    public const string SKU = "egrang_2";

    public string Id {
        get {
            return ID;
        }
    }

    public string Name {
        get {
            return NAME;
        }
    }

    public string Sku {
        get {
            return SKU;
        }
    }

    public float Price {
        get {
            return PRICE;
        }
    }
}

/*
 * Describes the catalog Soomla reads when SoomlaStoreAdapter.Init initializes it. One category
 * holds the three egrang item ids, and there are three equippable goods bought with real money.
 * Each good's market item takes its SKU and price from the Items constants, and its name,
 * description and id from the same class. No virtual currencies or currency packs are defined, so
 * the related getters return empty arrays.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;

public class StoreAsset : IStoreAssets {
    #region Good

    /// <summary>
    /// Under the CATEGORY equipping model, equipping one good unequips any other equipped good in
    /// this category.
    /// </summary>
    public static VirtualCategory EGRANG_CATEGORY = new VirtualCategory("Egrang", new List<string> { EGRANG_ONE.ID, EGRANG_TWO.ID, EGRANG_THREE.ID });

    public static VirtualGood EGRANG_ONE_GOOD = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, EGRANG_ONE.NAME, EGRANG_ONE.DESCRIPTION, EGRANG_ONE.ID,
        new PurchaseWithMarket(
        new MarketItem(
            EGRANG_ONE.SKU,
            EGRANG_ONE.PRICE
        )
    ));
    public static VirtualGood EGRANG_TWO_GOOD = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, EGRANG_TWO.NAME, EGRANG_TWO.DESCRIPTION, EGRANG_TWO.ID,
            new PurchaseWithMarket(
                new MarketItem(
                    EGRANG_TWO.SKU,
                    EGRANG_TWO.PRICE
                )
            ));

    public static VirtualGood EGRANG_THREE_GOOD = new EquippableVG(EquippableVG.EquippingModel.CATEGORY, EGRANG_THREE.NAME, EGRANG_THREE.DESCRIPTION, EGRANG_THREE.ID,
                new PurchaseWithMarket(
                    new MarketItem(
                        EGRANG_THREE.SKU,
                        EGRANG_THREE.PRICE
                    )
                ));


    #endregion

    /// <summary>
    /// Soomla uses this number to tell catalog versions apart.
    /// </summary>
    public int GetVersion() {
        return 1;
    }

    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[] { EGRANG_CATEGORY };
    }


    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[] { };
    }

    public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[] { };
    }

    /// <summary>
    /// Goods link to the category by item id, so their order here is independent of the category
    /// list.
    /// </summary>
    public VirtualGood[] GetGoods() {
        return new VirtualGood[] {
            EGRANG_ONE_GOOD,
            EGRANG_TWO_GOOD,
            EGRANG_THREE_GOOD
        };

    }
}

// Stand-in for the Soomla store SDK (a billing service): keeps the catalogue, balances and
// equipped goods in memory for the run; market purchases are cancelled unless Paid is set.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCategory[] GetCategories();
        VirtualCurrency[] GetCurrencies();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualGood[] GetGoods();
    }

    public class VirtualCategory
    {
        public string Name;
        public List<string> GoodItemIds;

        public VirtualCategory(string name, List<string> goodItemIds)
        {
            Name = name;
            GoodItemIds = goodItemIds;
        }
    }

    public class VirtualItem
    {
        public string ItemId;
        public string Name;
    }

    public class VirtualCurrency : VirtualItem
    {
    }

    public class VirtualCurrencyPack : VirtualItem
    {
    }

    public class MarketItem
    {
        public string ProductId;
        public double Price;

        public MarketItem(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }
    }

    public class PurchaseType
    {
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem;

        public PurchaseWithMarket(MarketItem marketItem)
        {
            MarketItem = marketItem;
        }
    }

    public class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;

        public string ID
        {
            get { return ItemId; }
        }
    }

    public class VirtualGood : PurchasableVirtualItem
    {
    }

    public class EquippableVG : VirtualGood
    {
        public enum EquippingModel
        {
            LOCAL, CATEGORY, GLOBAL
        }

        public EquippingModel Equipping;

        /// <summary>
        /// The description argument is dropped and no field keeps it, unlike Soomla's EquippableVG,
        /// which stores it with the item.
        /// </summary>
        public EquippableVG(EquippingModel model, string name, string description, string itemId, PurchaseType purchaseType)
        {
            Equipping = model;
            Name = name;
            ItemId = itemId;
            PurchaseType = purchaseType;
        }
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized;
        public static Action OnBillingSupported;
        public static Action OnBillingNotSupported;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<int> OnUnexpectedStoreError;
        public static Action OnMarketItemsRefreshStarted;
        public static Action<List<MarketItem>> OnMarketItemsRefreshFinished;
        public static Action<string> OnMarketItemsRefreshFailed;
    }

    public static class SoomlaStore
    {
        // Only a test's own call may set this; nothing else in the code sets it.
        public static bool Paid;

        internal static Dictionary<string, VirtualGood> Goods = new Dictionary<string, VirtualGood>();
        internal static List<VirtualCategory> Categories = new List<VirtualCategory>();

        public static void Initialize(IStoreAssets assets)
        {
            foreach (VirtualGood good in assets.GetGoods())
            {
                Goods[good.ItemId] = good;
            }
            Categories = new List<VirtualCategory>(assets.GetCategories());
            if (StoreEvents.OnSoomlaStoreInitialized != null)
            {
                StoreEvents.OnSoomlaStoreInitialized();
            }
            // Billing is reported as supported on every Initialize here; Soomla raises this event
            // or OnBillingNotSupported from the platform's own billing check.
            if (StoreEvents.OnBillingSupported != null)
            {
                StoreEvents.OnBillingSupported();
            }
        }

        public static void StartIabServiceInBg()
        {
            // Only logs; Soomla starts the platform's in-app billing service in the background
            // here.
            Debug.Log("Store: billing service started");
        }

        public static void StopIabServiceInBg()
        {
            Debug.Log("Store: billing service stopped");
        }
    }

    public static class StoreInventory
    {
        private static Dictionary<string, int> balances = new Dictionary<string, int>();
        private static HashSet<string> equipped = new HashSet<string>();

        public static void Reset()
        {
            balances.Clear(); equipped.Clear(); SoomlaStore.Goods.Clear(); SoomlaStore.Categories.Clear();
            SoomlaStore.Paid = false;
        }

        public static int GetItemBalance(string id)
        {
            int balance;
            return balances.TryGetValue(id, out balance) ? balance : 0;
        }

        public static void GiveItem(string id, int amount)
        {
            balances[id] = GetItemBalance(id) + amount;
        }

        public static bool IsVirtualGoodEquipped(string id)
        {
            return equipped.Contains(id);
        }

        public static void EquipVirtualGood(string id)
        {
            VirtualGood good;
            EquippableVG vg = SoomlaStore.Goods.TryGetValue(id, out good) ? good as EquippableVG : null;
            if (vg != null && vg.Equipping == EquippableVG.EquippingModel.CATEGORY)
            {
                foreach (VirtualCategory category in SoomlaStore.Categories)
                {
                    if (category.GoodItemIds.Contains(id))
                    {
                        equipped.ExceptWith(category.GoodItemIds);
                    }
                }
            }
            equipped.Add(id);
        }

        public static void RefreshLocalInventory()
        {
            // Only logs and leaves the in-memory balances as they are; Soomla reloads the
            // inventory from its store.
            Debug.Log("Store: local inventory refreshed");
        }

        public static void BuyItem(string id)
        {
            BuyItem(id, "");
        }

        public static void BuyItem(string id, string payload)
        {
            VirtualGood good;
            // Any good not bought through the market gets the unexpected-error event here, while
            // Soomla would charge a virtual-item purchase from the player's balance.
            if (!SoomlaStore.Goods.TryGetValue(id, out good) || !(good.PurchaseType is PurchaseWithMarket))
            {
                Debug.Log("Store: unexpected error buying " + id);
                if (StoreEvents.OnUnexpectedStoreError != null)
                {
                    StoreEvents.OnUnexpectedStoreError(0);
                }
                return;
            }
            Debug.Log("Store: market purchase started: " + id);
            if (StoreEvents.OnMarketPurchaseStarted != null)
            {
                StoreEvents.OnMarketPurchaseStarted(good);
            }
            if (!SoomlaStore.Paid)
            {
                Debug.Log("Store: market purchase cancelled: " + id);
                if (StoreEvents.OnMarketPurchaseCancelled != null)
                {
                    StoreEvents.OnMarketPurchaseCancelled(good);
                }
                return;
            }
            GiveItem(id, 1);
            Debug.Log("Store: market purchase done: " + id);
            if (StoreEvents.OnMarketPurchase != null)
            {
                StoreEvents.OnMarketPurchase(good, payload, new Dictionary<string, string>());
            }
        }
    }
}

/*
 * Drives one shop button for the store item ItemId: Check shows the buy marker when none is owned,
 * or the equipped marker and the item preview when it is owned and equipped. Clicking equips an
 * owned item and raises the static OnUsed event so every button rechecks, while Buy asks for
 * confirmation before the store purchase. Store events refresh the markers and show progress
 * messages for this button's item.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections.Generic;

public class ItemButton : MonoBehaviour
{
    public string ItemId;

    public GameObject EqInfo;
    public GameObject BuyInfo;

    public delegate void OnUseCallback(string itemId);
    public static event OnUseCallback OnUsed;

    // Use this for initialization
	void Start ()
    {
        OnUsed += CheckItemUsed;

        // The first check runs half a second after Start; market refresh and purchase events run
        // it again.
        Invoke("Check", 0.5f);
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
        StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
        StoreEvents.OnMarketItemsRefreshFinished += OnMarketItemsRefreshFinished;
        StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;
    }

    void OnUnexpectedStoreError(int errorCode)
    {
        Singleton<MessagePopup>.Instance.Show("Error :"+ errorCode.ToString());
    }

    void OnMarketPurchaseStarted(PurchasableVirtualItem item)
    {
        if (item.ItemId == ItemId)
        {
            Singleton<MessagePopup>.Instance.Show("Start puchasing!");
        }
    }

    void OnMarketPurchaseCancelled(PurchasableVirtualItem item)
    {
        if (item.ItemId == ItemId)
        {
            Singleton<MessagePopup>.Instance.Show("Puchasing cenceled!");
        }
    }

    void OnMarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> extra)
    {
        // Every button rechecks on any purchase; only the button whose ItemId matches hides its
        // buy marker, logs the event with value 1 and shows a message.
        Check();
        if (item.ItemId == ItemId)
        {
            BuyInfo.SetActive(false);

            Singleton<AnalyticAPIManager>.Instance.LogEvent("Buying Item", "Success Item "+ ItemId, "Buying "+ ItemId, 1);

            Singleton<MessagePopup>.Instance.Show("Puchasing finish!");
        }
    }

    void OnMarketItemsRefreshFinished(List<MarketItem> items)
    {
        Check();
    }

    void OnItemPurchased(PurchasableVirtualItem item, string payload)
    {
    }

    public void Check()
    {
        if (StoreInventory.GetItemBalance(ItemId) > 0)
        {
            if (StoreInventory.IsVirtualGoodEquipped(ItemId))
            {
                EqInfo.SetActive(true);
                Singleton<ItemPreview>.Instance.Use(ItemId);
            }
            else
            {
                EqInfo.SetActive(false);
            }

            BuyInfo.SetActive(false);
        }
        else
        {
            BuyInfo.SetActive(true);
            EqInfo.SetActive(false);
        }
    }

    void Update()
    {
	
    }

    public void OnClick()
    {
        // Items with zero balance are ignored, so only owned items can be equipped.
        if (StoreInventory.GetItemBalance(ItemId) > 0)
        {
            StoreInventory.EquipVirtualGood(ItemId);

            if (OnUsed != null)
            {
                OnUsed(ItemId);
            }
        }
    }

    public void Buy()
    {
        Singleton<ConfirmationPopup>.Instance.Show("Do you want to buy?", BuyNow);
        
    }

    private void BuyNow(bool isYes)
    {
        // Anything but a yes answer leaves the store untouched.
        if (isYes)
        {
            StoreInventory.BuyItem(ItemId);
        }
    }

    public void CheckItemUsed(string itemId)
    {
        Check();
    }

    void OnDestroy()
    {
        if (OnUsed != null)
        {
            // OnUsed is static and outlives this button, so the handler must be removed or a
            // destroyed button would still be called.
            OnUsed -= CheckItemUsed;
        }
    }
}
